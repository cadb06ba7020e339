/*
 * Relays Animator events from the model object, by method name, up to the nearest AnimatorControl
 * among its parents.
 */
using UnityEngine;

/// <summary>
/// 放在角色 Animator 的物体上，把动画事件转给玩家身上的 AnimatorControl（和同一物体上的 SkillControl 等）
/// </summary>
public class PlayerAnimationEventReceiver : MonoBehaviour
{
    private AnimatorControl animatorCtrl;

    private AnimatorControl AnimatorCtrl
    {
        get
        {
            if (animatorCtrl == null)
            {
                // The lookup is cached once it finds something; while nothing is found it runs
                // again on every call.
                animatorCtrl = GetComponentInParent<AnimatorControl>();
            }
            return animatorCtrl;
        }
    }

    /// <summary>
    /// 动画事件：按方法名转发
    /// </summary>
    public void OnAnimatorEvent(string methodName)
    {
        if (AnimatorCtrl != null)
        {
            // SendMessage reaches every component on the AnimatorControl's object, and a name that
            // matches nothing is ignored.
            AnimatorCtrl.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 技能动作里的动画事件：播技能图片动画
    /// </summary>
    public void CreateSkillCG()
    {
        OnAnimatorEvent("CreateSkillCG");
    }
}
