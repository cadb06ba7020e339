/// <summary>
/// 一局之内的动态数据（每局开始时清零，不存档）
/// </summary>
public static class DynamicData
{
    /// <summary>
    /// Nothing here resets these; the caller clears them when a run starts, as GameControl.Start
    /// does.
    /// </summary>
    public static float RunDistance;
    public static float RunTime;
    /// <summary>
    /// 本局道具使用时间
    /// </summary>
    public static float UsePropTime;
    public static int RunScore;
}
