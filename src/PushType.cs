/// <summary>
/// 推送类型；同一推送的两种叫法是同一个值
/// </summary>
public enum PushType
{
    /// <summary>
    /// 不推送
    /// </summary>
    Default = 0,
    RoleUnlock = 1,
    RoleLevelUP = 2,
    DeviceReplace = 3,
    DeviceUpgrade = 4,
    WeaponUpgrade = 5,
    WeaponReplace = 6,
    PetReplace = 7,
    PetEvolution = 8,
    VIP = 9,

    /// <summary>
    /// The aliases share values with the names above, so tests on either name match; a switch
    /// cannot list both names of one value as separate cases.
    /// </summary>
    Role_UnlockRole = RoleUnlock,
    Role_UpgradePush = RoleLevelUP,
    Device_UnlockDevice = DeviceReplace,
    Device_UpgradePush = DeviceUpgrade,
    Weapon_UpgradePush = WeaponUpgrade,
    Weapon_UnlockWeapon = WeaponReplace,
    Pet_UnlockPet = PetReplace,
    Pet_UpgradePush = PetEvolution,
    Develop_VIPPush = VIP,
}
