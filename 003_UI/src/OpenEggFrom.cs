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
    /// 装备
    /// </summary>
    Equip,
    /// <summary>
    /// 铠甲
    /// </summary>
    Armor,
}
