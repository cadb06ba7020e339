/// <summary>
/// 当前的游戏模式（由 CommonModel 的值转换而来）
/// </summary>
public enum GameModel
{
    /// <summary>
    /// Same value as 普通模式, so an integer cast between the two enums maps one to the other.
    /// </summary>
    LevelModel = 0,
}

/// <summary>
/// 主界面选择的模式
/// </summary>
public enum CommonModel
{
    普通模式 = 0,
}
