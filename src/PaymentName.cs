/// <summary>
/// 计费点标签
/// </summary>
public static class PaymentName
{
    /// <summary>
    /// 奥特家族礼包（全部角色）
    /// </summary>
    public const string automFamily = "automFamily";
}
