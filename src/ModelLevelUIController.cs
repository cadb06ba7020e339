/// <summary>
/// 关卡模块找到界面实现的地方：程序启动时（LTUIInterface.Awake）放入 LevelModelInterface
/// </summary>
public static class ModelLevelUIController
{
    /// <summary>
    /// This is null until assigned; ModelLevelManager calls it directly in GameFinish and GameDead.
    /// </summary>
    public static ModelLevelInterface ModelLevelImpl;
}
