/// <summary>
/// 付费入口（统计用）
/// </summary>
public enum PayPos
{
    /// <summary>
    /// PayTools passes one of these to LogSender.SaveIntentPayInfo to tag where a purchase began.
    /// </summary>
    shangdian,
    LOTTERY_NORMAL,
    Lottery,
    PetGift,
    TanchuangZhanli,
    UnlockWeaponBattle_1,
    UnlockWeaponBattle_2,
    人物礼包界面,
    复活按钮,
    机甲礼包界面,
    模块关卡,
    模型界面,
    武器大师,
    预览面板,
}
