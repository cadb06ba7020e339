/*
 * Plays the animator's Die trigger when one is assigned, then destroys the obstacle dieTime
 * seconds later.
 */
using UnityEngine;

/// <summary>
/// 界面演示场景里的障碍物：被激光击中时播放死亡动画后消失
/// </summary>
public class UIObstacleCtr : MonoBehaviour
{
    public Animator animator;
    public float dieTime = 1f;

    public void OnDie()
    {
        if (animator != null)
        {
            animator.SetTrigger("Die");
        }
        Destroy(gameObject, dieTime);
    }
}
