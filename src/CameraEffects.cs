/*
 * StartSpeedEffect shows the speed lines and sets a countdown. Update subtracts frame time from it
 * and calls StopSpeedEffect once it reaches zero. Calling StartSpeedEffect again while the effect
 * runs replaces the remaining time rather than adding to it.
 */
using UnityEngine;

/// <summary>
/// 镜头特效：加速时的速度线
/// </summary>
public class CameraEffects : MonoBehaviour
{
    public static CameraEffects Instance;

    /// <summary>
    /// 速度线特效
    /// </summary>
    public GameObject speedEffect;

    private float speedEffectTime;
    [HideInInspector]
    public bool isSpeedEffect;

    void Awake()
    {
        Instance = this;
        // The null checks let the component run with no effect object assigned; then only the flag
        // and timer change.
        if (speedEffect != null)
        {
            speedEffect.SetActive(false);
        }
    }

    /// <summary>
    /// 播放速度特效 duration 秒
    /// </summary>
    public void StartSpeedEffect(float duration)
    {
        isSpeedEffect = true;
        speedEffectTime = duration;
        if (speedEffect != null)
        {
            speedEffect.SetActive(true);
        }
    }

    public void StopSpeedEffect()
    {
        isSpeedEffect = false;
        if (speedEffect != null)
        {
            speedEffect.SetActive(false);
        }
    }

    void Update()
    {
        if (!isSpeedEffect)
        {
            return;
        }
        speedEffectTime -= Time.deltaTime;
        if (speedEffectTime <= 0f)
        {
            StopSpeedEffect();
        }
    }
}
