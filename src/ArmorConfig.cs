/// <summary>
/// 铠甲配置（Resources/ArmorConfig.json 的一项）
/// </summary>
public class ArmorConfig
{
    /// <summary>
    /// Entries are read from ArmorConfig.json, so field names follow its keys.
    /// </summary>
    public int id;
    /// <summary>
    /// 购买的计费点
    /// </summary>
    public int buyPrice;
}
