/// <summary>
/// 赛道上道具的种类
/// </summary>
public enum PropSpawnType
{
    /// <summary>
    /// Values start at 1, so zero is not a prop type.
    /// </summary>
    Magnet = 1,
    Flyer = 2,
    PetItem = 3,
    SkillItem = 4
}
