/// <summary>
/// 神光棒（设备）配置（Resources/DeviceConfig.json 的一项）：价格都是计费点 id
/// </summary>
public class DeviceConfig
{
    /// <summary>
    /// Item id of the device; DeviceManager looks configs up by it.
    /// </summary>
    public int id;
    /// <summary>
    /// 设备所属角色
    /// </summary>
    public int targetRoleId;
    /// <summary>
    /// 购买的计费点
    /// </summary>
    public int payConfigId;
    /// <summary>
    /// 一键满级的计费点
    /// </summary>
    public int OneKeyPriceID;
    public string SkillName;
}
