/*
 * Drives a child Animator from gameplay calls by setting its triggers, bools, ints and floats.
 * Some calls also update flags on PlayerControl's character and the CameraFollow high jump effect,
 * so the air and roll state stays in step with the animation. Awake finds the Animator and
 * attaches a PlayerAnimationEventReceiver to its object. Several one-shot parameters are set and
 * then cleared a frame later by coroutines started by name, so renaming those private methods
 * breaks the calls without a compile error. Update now and then switches to a random alternate run
 * animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Howin;
using UnityEngine;
using DG.Tweening;
using MissionSystem;
/// <summary>
/// 动画播放控制
/// </summary>
public class AnimatorControl : MonoBehaviour
{
    /// <summary>
    /// Overwritten by Awake, Init and ResetAnimator, so a value set in the Inspector is replaced at
    /// startup.
    /// </summary>
    public Animator animator;
    public float changeRunAniTime=3f;
    /// <summary>
    /// Random.Range(0, 100) yields 0 to 99 and the test is p &lt;= changeRunAniProb, so 80 passes
    /// on 81 of the 100 values.
    /// </summary>
    public int changeRunAniProb = 80;
    float changeRunAniTimer = 0f;
    public float runSpeed = 1f;
    private float runAnimSpeed;

    public void Update()
    {
        //第二套跑动动作
        changeRunAniTimer += Time.deltaTime;
        if(changeRunAniTimer >= changeRunAniTime)
        {
            // Setting the timer to zero rather than subtracting drops any overshoot, so rolls come
            // no sooner than every changeRunAniTime seconds.
            changeRunAniTimer = 0;
            int p = UnityEngine.Random.Range(0, 100);
            if(p <= changeRunAniProb)
            {
                // The integer Range excludes its upper bound, so ani is 1 or 2.
                int ani = UnityEngine.Random.Range(1, 3);
                changeRunAni(ani);
            }
        }
    }

    public void SetRunSpeed(float speed)
    {
        // Negative speeds are ignored and the previous runSpeed stays in effect.
        if (speed>=0)
        {
            animator.SetFloat("runSpeed", speed);
            runAnimSpeed = speed;
        }
    }
	void Awake () 
    {
        animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            // Awake runs once per component, so one receiver is added per AnimatorControl.
            animator.gameObject.AddComponent<PlayerAnimationEventReceiver>();
        }
    }
    //开场
    public void Init()
    {
        // Unlike Awake, this only searches for the Animator again and adds no event receiver.
        animator = GetComponentInChildren<Animator>();
    }
    public void PlayStartAnim()
    {
        animator.SetInteger("RoleId", GameDataManager.getCurrentRoleIndex());
        animator.SetTrigger("OpeningTrigger");
    }

    public void PlayEndofChangeScene()
    {
        animator.SetTrigger("EndChangeSceneTrigger");
    }

    public void stopSkill()
    {
        StartCoroutine("doStopSkill");
    }

    private IEnumerator doStopSkill()
    {
        animator.SetBool("IsSkillOver",true);
        // Yielding any plain value waits one frame, so IsSkillOver is true for about one frame and
        // then drops back.
        yield return 1;
        animator.SetBool("IsSkillOver", false);
    }

    public void playRide()
    {
        animator.SetBool("IsRide", true);
    }
    public void stopPlayRide()
    {
        animator.SetBool("IsRide", false);
    }
    public void playRideAirShip()
    {
        animator.SetBool("IsRideShip", true);
    }
    public void stopPlayRideAirShip()
    {
        animator.SetBool("IsRideShip", false);
    }

    public void changeRunAni(int aniId)
    {
        StartCoroutine("doChangeRunAni",aniId);
    }

    private IEnumerator doChangeRunAni(int aniId)
    {
        animator.SetInteger("Run_Ani_Id", aniId);
        yield return 1;
        // Resetting to 0 after a frame makes Run_Ani_Id act as a one-frame request rather than a
        // lasting state.
        animator.SetInteger("Run_Ani_Id", 0);
    }

    public void playMissionSuccess(int aniId)
    {
        animator.SetTrigger("VictoryTrigger");
    }
    public void playMissionFailed(int aniId)
    {
        animator.SetTrigger("FailedTrigger");
    }
    public void playNeedPet()
    {
        animator.SetTrigger("IsNeedPetAni");
    }

    public void playSelectRoleAni(int roleId)
    {
        animator.SetInteger("Idle_Ani_Id", roleId);
        animator.SetTrigger("IsPlaySelectRole");
    }
    public void playIdle(int idleId)
    {
        animator.SetInteger("Idle_Ani_Id", idleId);
        animator.SetBool("IsPlayIdle", true);
        // Clears a pending run trigger so that it cannot take the state machine out of the idle
        // being started.
        animator.ResetTrigger("StartRunTrigger");
        StartCoroutine("ResetIdleAniId");
    }

    private IEnumerator ResetIdleAniId()
    {
        yield return 1;
        // The idle id is cleared a frame later, so it only selects the idle variant as the state
        // is entered.
        animator.SetInteger("Idle_Ani_Id", 0);
    }

    public void playSkillAni(int aniId)
    {
        SkillType type = (SkillType)aniId;
        // Only FLY_BY_ITEM has a case; any other skill id leaves the Animator unchanged.
        switch (type)
        {
            case SkillType.FLY_BY_ITEM:
                {
                    animator.SetBool("IsFly", true); 
                    animator.SetTrigger("FlyTrigger");
                    break;
                }
        }
    }

    private IEnumerator doSkillAni(int aniId)
    {
        animator.SetBool("IsFallToGround",false);
        animator.SetBool("IsUseSkill", true);
        animator.SetInteger("Skill_Ani_Id", aniId);
        animator.SetTrigger("UsePetSkillTrigger");
        yield return new WaitForSeconds(0.1f);
    }

    public void playAcc()
    {
        animator.SetTrigger("AccTrigger");
    }

    public void playHurt()
    {
        animator.SetTrigger("HurtTrigger");
    }

    public void playDead(int deadAniId)
    {
        HowinLog.Log(gameObject.name + "__playDead");
        
        animator.SetTrigger("DeadTrigger");
    }


    public void playResurrection(int playerLife)
    {
        HowinLog.Log(gameObject.name + "__playResurrection:" +playerLife);
        

        animator.SetTrigger("ResurrectionTrigger");
    }


    /// <summary>
    /// 转弯左边
    /// </summary>
    public void playTurnLeft(int isTurnBack = 0)
    {
        animator.SetInteger("TurnID", 1);
        animator.SetTrigger("TurnTrigger");
    }
    /// <summary>
    /// 转弯右边
    /// </summary>
    public void playTurnRight(int isTurnBack = 0)
    {
        animator.SetInteger("TurnID", 2);
        animator.SetTrigger("TurnTrigger");
    }

    public void playRiseToAir()
    {
        // Pending fly and grounded triggers are dropped so they cannot override the switch into
        // the air.
        animator.ResetTrigger("FlyTrigger");
        animator.ResetTrigger("GroundedTrigger");
        animator.SetTrigger("InAirTrigger");
        animator.SetBool("IsInAir", true);

        // The flag name is used as it is declared on the character.
        PlayerControl.Instance.character.isInArir = true;

        CameraFollow.Instance.StartHighJumpEffect();
    }

    public void playFallToGround()
    {
        animator.SetTrigger("GroundedTrigger");
        // On landing, a queued high jump or turn trigger is discarded so it does not fire after
        // touchdown.
        animator.ResetTrigger("HighJumpTrigger");
        animator.ResetTrigger("TurnTrigger");
        animator.SetBool("IsInAir", false);

        CameraFollow.Instance.StopHighJumpEffect();
        PlayerControl.Instance.character.isInArir = false ;
    }

    public void playHighJump()
    {
        animator.ResetTrigger("GroundedTrigger");
        animator.SetTrigger("HighJumpTrigger");
        // A high jump is played as a grounded state; playRiseToAir is what sets IsInAir to true.
        animator.SetBool("IsInAir", false);
    }

    public void playJump()
    {
        // Jumps are ignored while layer 0 is in, or moving into, a state tagged Acc.
        if (IsInState("Acc")) return;
        animator.SetInteger("JumpID", UnityEngine.Random.Range(1, 3));
        animator.SetTrigger("JumpTrigger");
        // Clears a queued hit so it does not play after the jump.
        animator.ResetTrigger("HitTrigger");
    }

    public void playRoll()
    {
        if (IsInState("Acc")) return;
        StartCoroutine("playRollAni");
    }

    IEnumerator playRollAni()
    {
        animator.SetInteger("RollID", UnityEngine.Random.Range(1, 3));
        animator.SetTrigger("RollTrigger");
        animator.ResetTrigger("HitTrigger");
        yield return 1;
        // RollTrigger is reset a frame later, so an unused roll request does not linger.
        animator.ResetTrigger("RollTrigger");
    }

    public void playHitEnemy()
    {
        if (IsInState("Acc")) return;
        // The hit variant comes from the attack controller's current AttackAnimID.
        animator.SetInteger("HitID", PlayerControl.Instance.attackCtrl.AttackAnimID);
        animator.SetTrigger("HitTrigger");
        if (MusicManager.instance != null)
            MusicManager.PlayOneShotGame("人物跑酷中击打怪物音");
    }

    public void PlayHunkerAnim()
    {
        
        // Pausing stays disabled after this; nothing shown here sets canPause back to true.
        Master.canPause = false;
        animator.SetTrigger("HunkerTrigger");
    }

    public void PlayRollLoop()
    {
        animator.SetBool("isRollLoop", true);
        PlayerControl.Instance.character.isRollLoop = true;
    }

    public void StopRollLoop()
    {
        animator.SetBool("isRollLoop", false);
        PlayerControl.Instance.character.isRollLoop = false;
    }
    bool IsInState(string tag)
    {

        // Looks at both the current and the next state on layer 0, so a transition already heading
        // into a tagged state also counts.
        return animator.GetCurrentAnimatorStateInfo(0).IsTag(tag) || animator.GetNextAnimatorStateInfo(0).IsTag(tag);
    }

    public void Reset()
    {
        // Only these triggers are cleared; others such as DeadTrigger, GroundedTrigger and
        // OpeningTrigger keep any pending state.
        animator.ResetTrigger("HitTrigger");
        animator.ResetTrigger("RollTrigger");
        animator.ResetTrigger("JumpTrigger");
        animator.ResetTrigger("TurnTrigger");
        animator.ResetTrigger("FlyTrigger");
        animator.ResetTrigger("AccTrigger");
        animator.ResetTrigger("HurtTrigger");
        animator.ResetTrigger("HighJumpTrigger");
        animator.ResetTrigger("InAirTrigger");
        animator.ResetTrigger("ResurrectionTrigger");
        
    }

    public void PlayOpenAni(int aniId)
    {
        animator.SetTrigger("OpeningTrigger");
        animator.SetInteger("Open_Ani_Id", aniId);
    }
    public void PlayFireAni(int aniId)
    {
        animator.SetTrigger("ShootTrigger");
        animator.SetInteger("Shoot_Ani_Id", aniId);
    }
    public void PlayFireAni()
    {
        animator.SetTrigger("ShootTrigger");
        // Defense mode or reversed ground uses shoot variant 2, and every other case uses variant
        // 1.
        if (Master.gameMode == GameMode.Defense || GroundManager.Instance.isReverse)
        {
            animator.SetInteger("Shoot_Ani_Id", 2);
        }
        else
        {
            animator.SetInteger("Shoot_Ani_Id", 1);
        }
    }
    public void StopFireAni()
    {
        // Run modes reset the shoot id to 0 and Defense sets it to -1; any other mode leaves it
        // unchanged.
        if (Master.gameMode == GameMode.SplineRun || Master.gameMode == GameMode.NormalRun)
        {
            animator.SetInteger("Shoot_Ani_Id", 0);
        }
        else if (Master.gameMode == GameMode.Defense)
        {
            animator.SetInteger("Shoot_Ani_Id", -1);
        }
    }
    public void PlayRunAni()
    {
        animator.SetTrigger("StartRunTrigger");
        animator.SetBool("IsPlayIdle",false);
    }
    public void PlayRunToIdle()
    {
        animator.SetTrigger("RunToIdleTrigger");
    }
    public void PlayUpTank()
    {
        animator.SetTrigger("UpTankTrigger");
    }

    public void SetWeaponPos(float weaponPos)
    {
        animator.SetFloat("weaponPos", weaponPos);
    }

    public void PlayFlyIdle()
    {
        // The high jump camera effect is stopped before the fly idle, as on landing.
        CameraFollow.Instance.StopHighJumpEffect();

        StartCoroutine("FlyIdle");
    }

    private IEnumerator FlyIdle()
    {
        animator.SetTrigger("FlyIdleTrigger");
        yield return 1;
        animator.ResetTrigger("FlyIdleTrigger");

        yield break;
    }

    public void ResetAnimator(string name)
    {
        // Later calls drive the Animator found under the direct child with this name.
        animator = transform.FindChild(name).GetComponentInChildren<Animator>();
    }
    public void PlayAccHit(float _accTime)
    {
        StartCoroutine("PlayAccAttack", _accTime);
    }

    /// <summary>
    /// Pulses the attack trigger for one frame, waits accTime seconds, and then pulses the stop
    /// trigger for one frame.
    /// </summary>
    private IEnumerator PlayAccAttack(float accTime)
    {
        animator.SetTrigger("AccAttackTrigger");
        yield return 1;
        animator.ResetTrigger("AccAttackTrigger");
        yield return new WaitForSeconds(accTime);
        animator.SetTrigger("AccAttackStopTrigger");
        yield return 1;
        animator.ResetTrigger("AccAttackStopTrigger");
    }
}
