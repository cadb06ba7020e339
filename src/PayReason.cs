/// <summary>
/// 付费原因（统计用）
/// </summary>
public enum PayReason
{
    /// <summary>
    /// PayTools.Reason picks these for intent logs, with PayForCommodity and Level as defaults.
    /// </summary>
    Level,
    Evo,
    equip_upgrade,
    OnKeyBarracksLevelUp,
    PayForCommodity,
    PushPackageEvolve,
    PushPackageLevelUp,
    职业礼包,
}
