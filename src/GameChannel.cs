public enum GameChannel
{
    /// <summary>
    /// GameDataManager.getCurrentChannel returns this value.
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
