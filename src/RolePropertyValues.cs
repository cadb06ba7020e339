using UnityEngine;

/// <summary>
/// Every field defaults to 0, and nothing here bounds their ranges.
/// </summary>
public class RolePropertyValues
{
    public float attackForce; //攻击力
    public float criticalRate; //暴击率
    public float criticalDamage; //暴击伤害
    public float propTimeAdd;//道具持续时间
    public float coidAdd;//金币掉落比例
}
