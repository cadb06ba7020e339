/*
 * StartAcc sets speed to normalSpeed times accMultiplier (20 × 1.5 = 30 by default) and starts a
 * countdown. Tick, called every frame, subtracts time from it. At zero or below, Tick restores
 * normalSpeed and runs the stored callback once.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色的跑动速度与加速
/// </summary>
[Serializable]
public class CharacterState
{
    public float normalSpeed = 20f;
    public float accMultiplier = 1.5f;
    public float speed = 20f;

    [NonSerialized]
    public bool isAcc;
    private float accTime;
    private Action onAccEnd;

    /// <summary>
    /// 加速 duration 秒，结束时回调 onEnd；showEffect 时镜头播放速度特效
    /// </summary>
    public void StartAcc(float duration, Action onEnd, bool showEffect)
    {
        isAcc = true;
        accTime = duration;
        onAccEnd = onEnd;
        // Starting again while already accelerating replaces both the timer and the callback, so
        // the earlier callback never runs.
        speed = normalSpeed * accMultiplier;
        if (showEffect && CameraEffects.Instance != null)
        {
            CameraEffects.Instance.StartSpeedEffect(duration);
        }
    }

    /// <summary>
    /// 每帧由 CharacterControl 调用
    /// </summary>
    public void Tick(float deltaTime)
    {
        if (!isAcc)
        {
            return;
        }
        accTime -= deltaTime;
        if (accTime <= 0f)
        {
            isAcc = false;
            speed = normalSpeed;
            // The callback is cleared before it runs. It therefore fires once, and a StartAcc made
            // inside it keeps its new callback.
            Action callback = onAccEnd;
            onAccEnd = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
