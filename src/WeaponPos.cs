/// <summary>
/// 角色模型上武器的位置
/// </summary>
public enum WeaponPos
{
    /// <summary>
    /// The only value defined, and it is 0, the enum's default.
    /// </summary>
    无武器 = 0
}
