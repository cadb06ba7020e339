/// <summary>
/// 界面从哪里打开（关闭时据此返回）
/// </summary>
public enum OpenUIFrom
{
    /// <summary>
    /// Members take the values 0 to 3 in this order.
    /// </summary>
    UISelectRole,
    UIFight,
    GameLevels,
    GameRun
}
