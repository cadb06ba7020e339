/*
 * Holds the player's flags, flight values, health and track as public fields that other components
 * read and write. Its only logic is finding and caching its SkillControl.
 */
using UnityEngine;

/// <summary>
/// 玩家角色的状态：技能和道具设置的标志、飞行参数、生命
/// </summary>
public class Character : MonoBehaviour
{
    public Healthy healthy = new Healthy();

    public bool isMagnet;
    public bool isFly;
    public bool isShield;
    public bool isSpeedUp;
    public bool isRide;
    public bool isGrowUp;
    public bool isInvicinble;
    public bool isJump;
    /// <summary>
    /// 在空中（起跳到落地）
    /// </summary>
    public bool isInArir;
    public bool isRollLoop;
    public bool isDieByTrigger;

    public float flyHeight;
    public float flySpeed;
    public float flySpeedMultiplier = 1f;

    /// <summary>
    /// 所在跑道
    /// </summary>
    public int trackId;

    private SkillControl m_SkillCtrl;

    /// <summary>
    /// The SkillControl is looked up on first read and cached. While none is found, every read
    /// tries GetComponent again.
    /// </summary>
    public SkillControl skillCtrl
    {
        get
        {
            if (m_SkillCtrl == null)
            {
                m_SkillCtrl = GetComponent<SkillControl>();
            }
            return m_SkillCtrl;
        }
    }
}
