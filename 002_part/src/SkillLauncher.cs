/// <summary>
/// 技能发射者
/// </summary>
public enum SkillLauncher
{
    NONE,
    PLAYER,
    PET
}
