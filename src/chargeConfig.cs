/// <summary>
/// 计费点：花 money 元买 count 个 itemId
/// </summary>
public class chargeConfig
{
    /// <summary>
    /// chargeId starts at -1 until something assigns it.
    /// </summary>
    public int chargeId = -1;
    public PaymentManager.ChargeType type;
    public int itemId;
    public int count;
    /// <summary>
    /// 价格（元）
    /// </summary>
    public float money;
}
