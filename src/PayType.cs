/// <summary>
/// PayTools.Pay sends MONEY to PaymentManager; every other type pays by deducting items.
/// </summary>
public enum PayType
{
    /// <summary>
    /// 游戏内货币（物品）
    /// </summary>
    ITEM,
    /// <summary>
    /// 人民币（计费）
    /// </summary>
    MONEY,
}
