/*
 * The central component on the player object, reachable through the static Instance. Character and
 * CharacterControl are looked up lazily on this object and then cached, while the model controller
 * is reached through the character's skill container on every access. The resurrect point starts
 * at the spawn position and is later moved by death triggers or level pieces.
 */
using UnityEngine;

/// <summary>
/// 跑酷中的玩家（船与角色）：角色状态、攻击、模型、影子、复活点
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl Instance;

    [HideInInspector]
    public Transform trans;
    private Character m_Character;
    private CharacterControl m_CharacterCtrl;

    public SplineRun splineRun = new SplineRun();
    public PlayerAttackCtrl attackCtrl = new PlayerAttackCtrl();

    /// <summary>
    /// 船下的影子
    /// </summary>
    public GameObject shadow;

    /// <summary>
    /// 是否接受玩家操作
    /// </summary>
    public bool EnableInput = true;

    /// <summary>
    /// 复活时回到的位置
    /// </summary>
    [HideInInspector]
    public Vector3 resurrectPosition;

    void Awake()
    {
        Instance = this;
        trans = transform;
        resurrectPosition = trans.position;
    }

    void OnDestroy()
    {
        // Clearing only when this is still the registered instance stops an older player's
        // destruction from unregistering a newer one.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public Character character
    {
        get
        {
            if (m_Character == null)
            {
                m_Character = GetComponent<Character>();
            }
            return m_Character;
        }
    }

    public CharacterState characterState
    {
        get
        {
            if (m_CharacterCtrl == null)
            {
                m_CharacterCtrl = GetComponent<CharacterControl>();
            }
            // The component is cached, but the state is read fresh on every access.
            return m_CharacterCtrl.characterState;
        }
    }

    public PlayerModelCtrl playerModelCtrl
    {
        get { return character.skillCtrl.playerContainer.playerModelCtrl; }
    }

    /// <summary>
    /// 血量百分比 0~1
    /// </summary>
    public float GetHPPercent()
    {
        Healthy healthy = character.healthy;
        // A maxHp of zero or less returns 0 instead of dividing, and hp above maxHp is capped at
        // 1.
        return healthy.maxHp > 0 ? Mathf.Clamp01(healthy.hp / healthy.maxHp) : 0f;
    }

    public void HideShadow()
    {
        if (shadow != null)
        {
            shadow.SetActive(false);
        }
    }

    public void ShowShadow()
    {
        if (shadow != null)
        {
            shadow.SetActive(true);
        }
    }

    /// <summary>
    /// 复活点取死亡触发器的复活点
    /// </summary>
    public void SetResurrectDistance(DeadTrigger deadTrigger)
    {
        resurrectPosition = deadTrigger.GetResurrectPosition();
    }

    /// <summary>
    /// 复活点取一个位置（当前地块的起点）
    /// </summary>
    public void SetResurrectDistance(Transform point)
    {
        // A null point keeps the player's current position as the resurrect point.
        resurrectPosition = point != null ? point.position : trans.position;
    }
}
