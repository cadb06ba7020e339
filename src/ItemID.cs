/// <summary>
/// 物品 id。同一物品的几个名字是同一个值的别名。
/// </summary>
public enum ItemID
{
    /// <summary>
    /// Aliases share one value, so they compare equal and a switch may list only one of them.
    /// </summary>
    Diamond = 1,
    DIAMONDS = Diamond,
    钻石 = Diamond,
    currency_diamond = Diamond,
    Cash = Diamond,

    Coin = 2,
    COIN = Coin,
    Gold = Coin,
    金币 = Coin,
    currency_coin = Coin,

    /// <summary>
    /// 灵魂（挑战关卡的货币）
    /// </summary>
    SOUL = 3,

    /// <summary>
    /// 复活（价格即复活的价格）
    /// </summary>
    复活 = 4,

    /// <summary>
    /// 机甲礼包（机器人）
    /// </summary>
    Robot = 21,
    机甲礼包 = Robot,
    机器人碎片 = Robot,

    /// <summary>
    /// 第一只宠物（宠物 id 从它开始）
    /// </summary>
    ALBATROSS = 31,
    /// <summary>
    /// Pet ids run contiguously from this value; GameLevelsPanel loops from it.
    /// </summary>
    飞天蜜蜂冲锋者 = ALBATROSS,

    /// <summary>
    /// 第一个角色
    /// </summary>
    热情女孩 = 100,

    /// <summary>
    /// 专属礼包的三件铠甲
    /// </summary>
    甲 = 401,
    手套 = 402,
    靴 = 403,

    /// <summary>
    /// VIP 卡（等级即 VIP 等级）
    /// </summary>
    VIP = 803,
    Vip1 = VIP,
}
