/// <summary>
/// 玩家死亡时交给复活流程的信息
/// </summary>
public class ChallengeFailedResultMessage
{
    /// <summary>
    /// Both values are stored as given, with no checks.
    /// </summary>
    public int levelId;
    /// <summary>
    /// 死亡时的目标完成数
    /// </summary>
    public float point;

    public ChallengeFailedResultMessage(int levelId, float point)
    {
        this.levelId = levelId;
        this.point = point;
    }
}
