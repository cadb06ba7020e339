/// <summary>
/// 画质：低画质时不播放拾取、掉落等特效
/// </summary>
public static class QualityManager
{
    /// <summary>
    /// Defaults to false (high quality); nothing here saves it.
    /// </summary>
    public static bool isLow = false;
}
