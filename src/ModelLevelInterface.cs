/// <summary>
/// 关卡模块调用界面的接口（由 LevelModelInterface 实现，经 ModelLevelUIController.ModelLevelImpl 取得）
/// </summary>
public interface ModelLevelInterface
{
    /// <summary>
    /// 零星结算：只给本局金币
    /// </summary>
    void ChallengeZeroStar();
    void SendGameOverLog(bool result);
    void StopBGMWhenModelLevelGameOver();
    /// <summary>
    /// ModelLevelManager.GameFinish passes true when the score earns at least one star.
    /// </summary>
    void PlayGameResultVoice(bool isWin);
    void SetResurrectMessage(ChallengeFailedResultMessage message);
    PushMessage GetPushMessage(int levelId, int Position);
    /// <summary>
    /// 关卡结束，显示结算
    /// </summary>
    void GameFinish(float point);
    void ShowStoryPanel(StoryClass sc);
}
