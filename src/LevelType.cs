/// <summary>
/// 关卡类型（关卡配置里的 levelType）；挑战 与 考验挑战 是同一类型
/// </summary>
public enum LevelType
{
    GetPickup = 1,
    HoldTime = 2,
    KillEnemy = 3,
    KillBoss = 4,
    Protect = 5,
    /// <summary>
    /// 击杀特殊敌人并收集
    /// </summary>
    KillSpecialEnemy = 6,
    挑战 = 7,
    /// <summary>
    /// This is an alias of 挑战, so both names share the value 7 and compare equal.
    /// </summary>
    考验挑战 = 挑战,
}
