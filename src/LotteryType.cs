/// <summary>
/// 抽奖类型：单抽 / 十连抽
/// </summary>
public enum LotteryType
{
    NORMAL,
    /// <summary>
    /// SUPER reveals OpenEggManager.SuperCount rewards, while NORMAL reveals one.
    /// </summary>
    SUPER,
}
