/// <summary>
/// 技能种类；值即角色技能动画id（AnimatorEvent Use_Skill 的 aniId，AnimatorControl.playSkillAni）
/// </summary>
public enum SkillType
{
    /// <summary>
    /// Numbering starts at 1, so no member has the value 0, the default of an unset SkillType.
    /// </summary>
    GrowUp = 1,
    MAGNET = 2,
    SPEEDUP = 3,
    FLY_BY_PET = 4,
    CLEANOBSTACLE = 5,
    SHIELD = 6,
    OBSTACLE_TO_GOLD = 7,
    FLY_BY_ITEM = 8,
    RIDE_DRIVER = 9,
    RIDE_AIRSHIP = 10,
    PET_SHEXIAN2 = 11
}
