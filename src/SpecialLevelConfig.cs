using System.Collections.Generic;

/// <summary>
/// 挑战关卡配置（SpecialLevelConfig 里的一项）
/// </summary>
public class SpecialLevelConfig
{
    public int ChId;
    public string name;
    /// <summary>
    /// 挑战使用的关卡配置
    /// </summary>
    public int levelId;
    /// <summary>
    /// 领取主奖励需要完成的次数
    /// </summary>
    public int ChCount;
    /// <summary>
    /// 主奖励（角色/武器/宠物/神器）id
    /// </summary>
    public int MainRewardId;
    /// <summary>
    /// Initialized so an entry that leaves out extraRewards still has an empty list.
    /// </summary>
    public List<LevelReward> extraRewards = new List<LevelReward>();

    public List<Item> GetExtraRewards()
    {
        return LevelReward.ToItems(extraRewards);
    }
}
