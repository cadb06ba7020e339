/*
 * Update runs only while Master.GameState is Running. It ticks acceleration and stops early if the
 * character is dead. It then counts air time after a jump and triggers a fall after riseTime.
 * Finally, it moves the object forward and adds to DynamicData's run time and distance. Awake
 * subscribes to animator and death events, and OnDestroy unsubscribes them. Animator events are
 * turned into AnimatorControl calls. A death plays the death animation and, in level mode, tells
 * LevelModelManager.
 */
using UnityEngine;

/// <summary>
/// 角色控制：跑动（速度、加速、本局时间与距离），飞行后升空再落回水面，把动画事件交给 AnimatorControl，死亡时通知关卡
/// </summary>
public class CharacterControl : MonoBehaviour
{
    public CharacterState characterState = new CharacterState();
    /// <summary>
    /// 飞行结束升空后落回水面的时间
    /// </summary>
    public float riseTime = 1f;
    private float airTime;

    private Character character;
    private AnimatorControl animatorCtrl;

    void Awake()
    {
        // Awake and OnDestroy pair these calls, so a destroyed controller stops receiving events.
        GameEventDispatcher.addListener(AnimatorEvent.Evt_Tag, OnAnimatorEvent);
        GameEventDispatcher.addListener(CharacterDieEvent.Evt_Tag, OnCharacterDie);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(AnimatorEvent.Evt_Tag, OnAnimatorEvent);
        GameEventDispatcher.removeListener(CharacterDieEvent.Evt_Tag, OnCharacterDie);
    }

    void Update()
    {
        if (Master.GameState != GameState.Running)
        {
            return;
        }
        // Acceleration keeps counting down even after death, because Tick runs before the death
        // check.
        characterState.Tick(Time.deltaTime);
        if (character == null)
        {
            // When no Character is found, movement still runs at the plain speed, and the jump and
            // death checks are skipped.
            character = GetComponent<Character>();
        }
        if (character != null && character.healthy.isDie)
        {
            return;
        }
        // Air time grows only while jumping and not flying, and flying leaves the count as it is.
        // With riseTime 1 and 0.02 s frames, the fall starts after about 50 frames.
        if (character != null && character.isJump && !character.isFly)
        {
            airTime += Time.deltaTime;
            if (airTime >= riseTime)
            {
                FallToGround();
            }
        }
        float speed = characterState.speed;
        if (character != null && character.isFly)
        {
            // For example, an accelerated speed of 30 with a multiplier of 1.5 moves 45 units per
            // second.
            speed *= character.flySpeedMultiplier;
        }
        transform.position += transform.forward * speed * Time.deltaTime;
        DynamicData.RunTime += Time.deltaTime;
        // The distance uses the multiplied speed, so flying adds more distance per second.
        DynamicData.RunDistance += speed * Time.deltaTime;
    }

    private bool HasAnimator()
    {
        if (animatorCtrl == null)
        {
            animatorCtrl = GetComponent<AnimatorControl>();
        }
        // The animator field on AnimatorControl must also be set, not just the component.
        return animatorCtrl != null && animatorCtrl.animator != null;
    }

    void OnAnimatorEvent(object sender, GameEvent gameEvent)
    {
        AnimatorEvent evt = gameEvent as AnimatorEvent;
        // Events of another class, or any event when there is no animator, are dropped.
        if (evt == null || !HasAnimator())
        {
            return;
        }
        switch (evt.eventType)
        {
            case AnimatorEventType.Use_Skill:
                animatorCtrl.playSkillAni(evt.aniId);
                break;
            case AnimatorEventType.Rise_To_Air:
                // Rising resets the count, so the fall comes riseTime seconds after rising.
                airTime = 0f;
                animatorCtrl.animator.SetBool("IsFly", false);
                animatorCtrl.playRiseToAir();
                break;
            case AnimatorEventType.Mission_Success:
                animatorCtrl.playMissionSuccess(evt.aniId);
                break;
            case AnimatorEventType.Mission_Failed:
                animatorCtrl.playMissionFailed(evt.aniId);
                break;
        }
    }

    private void FallToGround()
    {
        // The jump flag is cleared first, so Update stops counting air time from the next frame.
        character.isJump = false;
        airTime = 0f;
        if (HasAnimator())
        {
            HowinLog.Log(gameObject.name + "__playFallToGround");
            animatorCtrl.playFallToGround();
        }
    }

    void OnCharacterDie(object sender, GameEvent gameEvent)
    {
        if (HasAnimator())
        {
            animatorCtrl.playDead(0);
        }
        // Outside level mode, or without a GameControl, only the death animation plays.
        if (GameControl.Instance != null && GameControl.Instance.isLevelMode)
        {
            LevelModelManager.Instance.OnPlayerDie();
        }
    }
}
