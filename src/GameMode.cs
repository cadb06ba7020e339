/// <summary>
/// 跑酷的玩法模式
/// </summary>
public enum GameMode
{
    /// <summary>
    /// None is the default value, so an unset field reads as None.
    /// </summary>
    None,
    NormalRun,
    /// <summary>
    /// 沿样条线跑（飞行）
    /// </summary>
    SplineRun,
    /// <summary>
    /// 守护（塔防）
    /// </summary>
    Defense,
}
