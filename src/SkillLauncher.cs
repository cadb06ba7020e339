/// <summary>
/// Who fires a skill: nobody, the player or the pet.
/// </summary>
public enum SkillLauncher
{
    NONE,
    PLAYER,
    PET
}
