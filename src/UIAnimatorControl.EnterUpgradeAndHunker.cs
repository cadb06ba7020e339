/*
 * Two trigger helpers on the partial animator controller; each fires its Animator trigger when the
 * animator field is set, and otherwise only logs.
 */
using UnityEngine;

public partial class UIAnimatorControl : MonoBehaviour 
{
    /// <summary>
    /// 进入升级界面动画
    /// </summary>
    public void PlayEnterUpgrade()
    {
        if(animator!=null)
        {
            Debug.Log("PlayEnterUpgrade");
            // The trigger name must match a parameter in the controller.
            animator.SetTrigger("UI_IsEnterUpgrade");
        }else
        {
            Debug.Log("animator is null");
        }
    }

    /// <summary>
    /// 播放趴在地上的动画
    /// </summary>
    public void PlayHunkerAnim()
    {
        if(animator != null)
        {
            animator.SetTrigger("HunkerTrigger");
        }else
        {
            Debug.Log("animator is null");
        }
    }
}
