/// <summary>
/// 挑战奖励面板的三种显示状态
/// </summary>
public enum ChallengeRewardType
{
    /// <summary>
    /// Order follows the flow: preview, then main reward, then extra rewards.
    /// </summary>
    预览,
    获得主奖励,
    获得额外奖励,
}
