/// <summary>
/// 进入关卡的结果（不能进入时 LevelItem 提示原因）
/// </summary>
public enum EnterGameResult
{
    /// <summary>
    /// Access means the level can be entered.
    /// </summary>
    Access,
    /// <summary>
    /// 上一关尚未通过
    /// </summary>
    PreLevelIsNotPass,
    /// <summary>
    /// 已获得的星星数不足
    /// </summary>
    StarBarrier,
    /// <summary>
    /// 体力不足
    /// </summary>
    PhysicsIsNotEnough,
}
