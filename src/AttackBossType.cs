/// <summary>
/// 攻击Boss的伤害类型（决定伤害数字的显示）
/// </summary>
public enum AttackBossType
{
}
