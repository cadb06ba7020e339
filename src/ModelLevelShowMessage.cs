/*
 * Plain data for a level detail view: name, type, target text, star thresholds, earned stars and
 * reward item lists. Star_Reward stays null until it is assigned, unlike the other lists.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡详情页显示的信息
/// </summary>
public class ModelLevelShowMessage
{
    public int id;
    public string levelName;
    public int levelType;
    public string target;
    public int[] starTargets;
    public string iconSprite;
    /// <summary>
    /// 已获得的星数
    /// </summary>
    public int starNumber;
    public List<Item> levelRewards = new List<Item>();
    public List<string> probablyRewardSpriteName = new List<string>();
    /// <summary>
    /// 每颗星的奖励
    /// </summary>
    public List<Item>[] Star_Reward;
    public List<Item> vipReward = new List<Item>();
}
