/// <summary>
/// 价格配置：游戏币价格（itemId 的物品 payNum 个）或人民币价格（计费点 chargeId）
/// </summary>
public class PayConfigItem
{
    public int id;
    public PayType payType;
    public int itemId;
    public int payNum;
    /// <summary>
    /// Read only for MONEY prices; -1 means no charge point.
    /// </summary>
    public int chargeId = -1;
}
