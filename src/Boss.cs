/*
 * Update does nothing until the boat comes within gap, then spawns the points of attack 1. After
 * that, each left-button press casts a 100-unit ray from the main camera, and an AttackPointCtrl
 * that is hit takes the current group's damage. Each spawned point reports its destruction through
 * OnAttackPointDestroy, which counts the group down. When the group is cleared, the next attack
 * ID's group spawns. After the last ID, the boss disables itself, sets the big-box count and asks
 * the level manager to complete.
 */
using UnityEngine;

/// <summary>
/// 代替游戏的 Boss（stand-in：Boss 的模型、动作、技能不在文件里）：船驶近时出现，按攻击 ID 1、2…… 从 BossAttackPointCtrl
/// 取攻击点组放上攻击点，点击攻击点以该组伤害打它，全部打破即被击败，关卡完成
/// </summary>
public class Boss : MonoBehaviour
{
    //船与 Boss 的距离，近于此 Boss 出现
    public float gap;
    //攻击点
    public GameObject attackPoint;

    private BossAttackPointCtrl attackPointCtrl;
    private Transform boat;
    //当前攻击的 ID，0 为还没出现
    private int attackID;
    private BossAttackPointData curData;
    //当前攻击还没打破的点数
    private int leftNum;

    void Start()
    {
        attackPointCtrl = GetComponent<BossAttackPointCtrl>();
        boat = PlayerControl.Instance.trans;
    }

    void Update()
    {
        if (attackID == 0)
        {
            // The squared distance is compared with gap squared, which avoids a square root. For
            // example, with gap 30 the boss appears once the squared distance drops below 900.
            if ((transform.position - boat.position).sqrMagnitude < gap * gap)
            {
                NextAttack();
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // The hit only counts when the object carrying the hit collider's transform itself has
            // an AttackPointCtrl.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100) && hit.transform.GetComponent<AttackPointCtrl>() != null)
            {
                hit.transform.GetComponent<AttackPointCtrl>().OnBulletHurt(curData.damage);
            }
        }
    }

    void NextAttack()
    {
        attackID++;
        curData = attackPointCtrl.GetAttackPointDataByAttackID(attackID);
        leftNum = curData.trans.Length;
        for (int i = 0; i < curData.trans.Length; i++)
        {
            // Each point is created at its slot's position and rotation and parented to the slot,
            // so it follows the slot as the boss moves.
            GameObject point = Instantiate(attackPoint, curData.trans[i].position, curData.trans[i].rotation) as GameObject;
            point.transform.parent = curData.trans[i];
            point.GetComponent<AttackPointCtrl>().Init(OnAttackPointDestroy, 1, transform);
        }
    }

    void OnAttackPointDestroy()
    {
        leftNum--;
        if (leftNum > 0)
        {
            return;
        }
        // Attack IDs run from 1 to AttackPointIDs.Length. With 3 IDs, clearing attack 3 falls
        // through to the defeat steps below.
        if (attackID < attackPointCtrl.AttackPointIDs.Length)
        {
            NextAttack();
            return;
        }
        //被击败：关卡管理器先读到 Boss 数，稍后完成
        enabled = false;
        GameDataManager.setVal(G_DataType.BIGBOX_NUM, 1);
        // The one-second delay runs through Invoke, so DoLevelComplete runs on LevelModelManager
        // after this frame.
        LevelModelManager.Instance.Invoke("DoLevelComplete", 1f);
    }
}
