/*
 * Animates a model's localScale toward a target in a coroutine on the instance last registered in
 * Awake. The time of the curve's last key sets the duration, and when it ends the scale snaps
 * exactly to the target.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 按曲线把模型缩放到目标大小（变大技能）
/// </summary>
public class ModelScaler : MonoBehaviour
{
    public static ModelScaler instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// model 的 localScale 沿 curve（时间为秒，值 0~1）从当前大小变到 targetScale
    /// </summary>
    public void ScaleMode(GameObject model, Vector3 targetScale, AnimationCurve curve)
    {
        StartCoroutine(Scale(model.transform, targetScale, curve));
    }

    IEnumerator Scale(Transform model, Vector3 targetScale, AnimationCurve curve)
    {
        Vector3 startScale = model.localScale;
        // A null or keyless curve gives a duration of 0, so the loop is skipped and the scale
        // jumps straight to the target.
        float duration = curve != null && curve.length > 0 ? curve[curve.length - 1].time : 0f;
        // The null check ends the animation if the model is destroyed partway through.
        for (float t = 0f; t < duration && model != null; t += Time.deltaTime)
        {
            float k = curve.Evaluate(t);
            model.localScale = startScale + (targetScale - startScale) * k;
            yield return null;
        }
        if (model != null)
        {
            model.localScale = targetScale;
        }
    }
}
