/*
 * Plays one skill CG at a time. CreateSkillCG restarts the ShowSkillCG coroutine, which spawns the
 * prefab, waits skillCGTime, destroys it and then tells SkillControl the start animation is over.
 * A restart cuts the previous CG short, and that run's SkillControl callback is not sent.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 技能管理：能否用技能，技能释放时的技能图片动画（CG）
/// </summary>
public class SkillManager : MonoBehaviour
{
    public static SkillManager Instance;

    public bool canUseSkill = true;

    /// <summary>
    /// 技能图片动画
    /// </summary>
    public GameObject skillCGPrefab;
    /// <summary>
    /// 技能图片动画的时长
    /// </summary>
    public float skillCGTime = 1.5f;
    /// <summary>
    /// 正在播的技能图片动画
    /// </summary>
    private GameObject cg;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 播放技能图片动画，播完通知 SkillControl 继续
    /// </summary>
    public void CreateSkillCG()
    {
        StopCoroutine("ShowSkillCG");
        // 停掉的协程走不到销毁，先销毁它的图片动画
        if (cg != null)
        {
            Destroy(cg);
        }
        StartCoroutine("ShowSkillCG");
    }

    IEnumerator ShowSkillCG()
    {
        // Cleared up front so that, with no prefab, no old reference is left for a later restart
        // to destroy.
        cg = null;
        if (skillCGPrefab != null)
        {
            cg = Instantiate(skillCGPrefab);
        }
        yield return new WaitForSeconds(skillCGTime);
        if (cg != null)
        {
            Destroy(cg);
        }
        if (SkillControl.instance != null)
        {
            SkillControl.instance.onSkillStartAniOver();
        }
    }
}
