/// <summary>
/// 武器进化品质（= 进化阶段 1 B、2 A、3 S）
/// </summary>
public enum WeaponEvoQuality
{
    /// <summary>
    /// Values start at 1, and the views use value - 1 as the evoParts index.
    /// </summary>
    WeaponEvo = 1,
    WeaponEvo2 = 2,
    WeaponEvo3 = 3
}
