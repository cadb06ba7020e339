/// <summary>
/// Members number 0 to 4 in declaration order, so reordering changes values.
/// </summary>
public enum RolePropertyId
{
    attack,//攻击里
    critRate,//暴击率
    critDemage,//暴击伤害
    propDuration,//buff影响
    coinAdition,//金币获取
}
