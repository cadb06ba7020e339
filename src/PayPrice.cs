/// <summary>
/// 一个价格：payType 为 ITEM 时是 payNum 个 itemId，为 MONEY 时是 payNum 元（计费点 chargeId）
/// </summary>
public class PayPrice
{
    public PayType payType;
    public int itemId;
    public int payNum;
    public int chargeId = -1;

    /// <summary>
    /// 价格 id 对应的价格（同 PayTools.GetPrice）
    /// </summary>
    public PayPrice(int priceId)
    {
        PayConfigItem cfg = PayTools.FindConfig(priceId);
        if (cfg == null)
        {
            // 没有配置：付不了的人民币价格
            HowinLog.Error("没有价格配置: " + priceId);
            // chargeId stays -1, which StartPayByChargeId treats as missing, so paying this price
            // fails.
            payType = PayType.MONEY;
            return;
        }
        payType = cfg.payType;
        itemId = cfg.itemId;
        payNum = cfg.payNum;
        chargeId = cfg.chargeId;
        if (payType == PayType.MONEY)
        {
            // For MONEY prices, payNum is the charge amount rounded to whole yuan: 5.4 becomes 5
            // and 5.6 becomes 6.
            payNum = UnityEngine.Mathf.RoundToInt(PaymentManager.instance.getChargeItem(chargeId).money);
        }
    }
}
