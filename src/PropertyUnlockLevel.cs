/// <summary>
/// 各项属性解锁所需的角色等级
/// </summary>
public class PropertyUnlockLevel
{
    /// <summary>
    /// Each field is a role level; RolePropertyConfig.GetRoleProperty copies the matching one into
    /// PropertyNode.unlockLevel.
    /// </summary>
    public int attackUnlockLevel;
    public int critRateUnlockLevel;
    public int critDemageUnlockLevel;
    public int propDuratuonUnlockLevel;
    public int coinAdditionUnlockLevel;
}
