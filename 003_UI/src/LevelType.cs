/// <summary>
/// 关卡类型（关卡配置里的 levelType）；挑战 与 考验挑战 是同一类型
/// </summary>
public enum LevelType
{
    /// <summary>
    /// 收集物品
    /// </summary>
    GetPickup = 1,
    /// <summary>
    /// 坚持时间
    /// </summary>
    HoldTime = 2,
    /// <summary>
    /// 击杀敌人
    /// </summary>
    KillEnemy = 3,
    /// <summary>
    /// 击败Boss
    /// </summary>
    KillBoss = 4,
    /// <summary>
    /// 守护
    /// </summary>
    Protect = 5,
    /// <summary>
    /// 击杀特殊敌人并收集
    /// </summary>
    KillSpecialEnemy = 6,
    /// <summary>
    /// 挑战关卡
    /// </summary>
    挑战 = 7,
    考验挑战 = 挑战,
}
