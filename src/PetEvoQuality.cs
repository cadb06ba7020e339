/// <summary>
/// 宠物进化阶段的外观：PetEvo 为第 1 阶段
/// </summary>
public enum PetEvoQuality
{
    /// <summary>
    /// The value is used directly as the index into PetAnimsCtrl.EvoParts.
    /// </summary>
    PetEvo,
    PetEvo2,
    PetEvo3,
}
