/// <summary>
/// 开蛋（抽奖）的来源
/// </summary>
public enum OpenEggFrom
{
    /// <summary>
    /// 十连抽界面
    /// </summary>
    LOTTERY_NORMAL,
    /// <summary>
    /// Also selects the LotteryConfig pool; a value with no pool falls back to the first pool.
    /// </summary>
    Equip,
    Armor,
}
