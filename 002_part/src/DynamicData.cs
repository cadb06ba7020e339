/// <summary>
/// 一局之内的动态数据（每局开始时清零，不存档）
/// </summary>
public static class DynamicData
{
    /// <summary>
    /// 跑过的距离
    /// </summary>
    public static float RunDistance;
    /// <summary>
    /// 本局用时
    /// </summary>
    public static float RunTime;
    /// <summary>
    /// 本局道具使用时间
    /// </summary>
    public static float UsePropTime;
    /// <summary>
    /// 本局得分
    /// </summary>
    public static int RunScore;
}
