/// <summary>
/// 发行渠道
/// </summary>
public enum GameChannel
{
    /// <summary>
    /// 官方包
    /// </summary>
    DEFAULT,
    /// <summary>
    /// 360
    /// </summary>
    QIHU_DAO,
    /// <summary>
    /// 安智
    /// </summary>
    ANZHI,
}
