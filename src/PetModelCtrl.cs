/*
 * Clears the IsUseSkill animator flag on the first Animator found on this object or its children,
 * if there is one.
 */
using UnityEngine;

/// <summary>
/// 船上的宠物模型：技能结束回到平常
/// </summary>
public class PetModelCtrl : MonoBehaviour
{

    public void onSkillEnd()
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.SetBool("IsUseSkill", false);
        }
    }
}
