/// <summary>
/// 一局游戏的状态
/// </summary>
public enum GameState
{
    None,
    /// <summary>
    /// GameRunUI pauses and fires skills only in Running. GroundManager ends the level only in this
    /// state.
    /// </summary>
    Running,
    Pause,
    /// <summary>
    /// 关卡目标完成（结算动画中）
    /// </summary>
    LevelComplete,
}
