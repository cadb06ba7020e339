/// <summary>
/// 角色属性培养某一等级的配置：该级的经验、每项属性的值和升到该级的价格（"物品id_数量"）
/// </summary>
public class LevelPropertyConfig
{
    public int level;
    /// <summary>
    /// 角色从这一级升到下一级所需经验
    /// </summary>
    public int experence;
    /// <summary>
    /// 升到这一级，每花一枚金币得到的战力
    /// </summary>
    public int upgradeCount;
    /// <summary>
    /// Each value below pairs with the price string after it; attack is an integer, while crit
    /// rate, crit damage, prop duration and coin addition are floats.
    /// </summary>
    public int attackValue;
    public string attackPrice;
    public float critRate;
    public string critRatePrice;
    public float critDemage;
    public string critDemagePrice;
    public float propDuration;
    public string propDurationPrice;
    public float coinAddition;
    public string coinAdditionPrice;
}
