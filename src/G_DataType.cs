/// <summary>
/// GameDataManager 保存的数值
/// </summary>
public enum G_DataType
{
    /// <summary>
    /// 本局拾取的金币
    /// </summary>
    COIN,
    /// <summary>
    /// 本局击杀数
    /// </summary>
    KILL_NUM,
    /// <summary>
    /// 历史击杀数
    /// </summary>
    HISTORY_KILL_COUNT,
    /// <summary>
    /// 本局打开的大宝箱数
    /// </summary>
    BIGBOX_NUM,
    /// <summary>
    /// 本局收集的目标物品数
    /// </summary>
    PICKUP_ITEM_NUM,
    CUR_GAME_MODE,
    /// <summary>
    /// 本局筹码（得分）
    /// </summary>
    ChouMa,
    /// <summary>
    /// 本局捡到的宠物
    /// </summary>
    PET_ID,
    RiderID,
    /// <summary>
    /// 界面上当前的模块关卡
    /// </summary>
    UINowModelLevel,
    /// <summary>
    /// Reads as RoleManager.RoleStartId when nothing has been saved yet.
    /// </summary>
    player_role_id,
    /// <summary>
    /// 刚玩过的关卡：即界面上当前的模块关卡
    /// </summary>
    当前关卡 = UINowModelLevel,
    /// <summary>
    /// 结算界面显示的角色：即当前角色
    /// </summary>
    当前模型 = player_role_id,
    /// <summary>
    /// 击杀关卡（3、6 类）结算显示的击杀数：即本局击杀数
    /// </summary>
    助手数量 = KILL_NUM,
    /// <summary>
    /// Aliases share the underlying value, so they read and write the same saved key as KILL_NUM.
    /// </summary>
    等级 = KILL_NUM,
}
