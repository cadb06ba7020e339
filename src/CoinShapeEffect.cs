/*
 * A plain class owned by a pickup. The constructor records the starting scale. Reset shrinks the
 * object to zero and starts the effect. Logic, called every frame, grows the object linearly and
 * returns true while the effect runs, then snaps back to the recorded scale.
 */
using UnityEngine;

/// <summary>
/// 金币出现的效果：从无放大到原大小，放大时金币不移动不被吸
/// </summary>
public class CoinShapeEffect
{
    public float duration = 0.3f;

    private Transform trans;
    private Vector3 originalScale;
    private float timer;
    private bool isPlaying;

    /// <summary>
    /// trans: 金币 pickup 的物体
    /// </summary>
    public CoinShapeEffect(Transform trans, PickupSpawn pickup)
    {
        this.trans = trans;
        // The scale is captured once, before any Reset zeroes it, so every restart grows back to
        // the same size.
        originalScale = trans.localScale;
    }

    /// <summary>
    /// 重新开始出现效果
    /// </summary>
    public void Reset()
    {
        timer = 0f;
        isPlaying = true;
        trans.localScale = Vector3.zero;
    }

    /// <summary>
    /// 每帧调用；效果进行中返回 true
    /// </summary>
    public bool Logic()
    {
        if (!isPlaying)
        {
            return false;
        }
        timer += Time.deltaTime;
        if (timer >= duration)
        {
            isPlaying = false;
            trans.localScale = originalScale;
            return false;
        }
        // For example, with a duration of 0.3 and a timer of 0.15, the object is at half scale.
        trans.localScale = originalScale * (timer / duration);
        return true;
    }
}
