/// <summary>
/// 礼包推送的位置
/// </summary>
public enum GiftIndex
{
    /// <summary>
    /// 新手礼包
    /// </summary>
    straggerPackage = 62,
}
