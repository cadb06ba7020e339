/*
 * Holds one level's configuration record and the reward entries it lists. ModelLevelMessage is
 * plain data whose getters hand back its stored values, and GetStarNumber maps a score onto
 * starConditions. LevelReward.ToItems turns reward entries into Item objects through
 * ItemManager.instance.CloneItem, so ItemManager must exist before it is called.
 */
using System.Collections.Generic;

/// <summary>
/// 一个关卡的完整配置（ModelLevelConfig 里的一项）
/// </summary>
public class ModelLevelMessage
{
    public int levelID;
    /// <summary>
    /// LevelType 的值
    /// </summary>
    public int levelType;
    public string levelName;
    /// <summary>
    /// Boss关卡在地图上显示的模型名（Resources/ModelLevel/下）
    /// </summary>
    public string iconSpriteName;
    /// <summary>
    /// 目标图标
    /// </summary>
    public string targetSprite;
    /// <summary>
    /// 目标描述，x 处填星级目标数
    /// </summary>
    public string target;
    /// <summary>
    /// 计入目标的物品/敌人id，-1 为任意
    /// </summary>
    public int[] targetIds;
    public int finishNumber;
    public float limitTime;
    /// <summary>
    /// 一、二、三星各需达到的数值
    /// </summary>
    public int[] starConditions;
    public int ShootMode;
    /// <summary>
    /// 开启本关需要的星星总数
    /// </summary>
    public int needStar;
    public List<LevelReward> rewards = new List<LevelReward>();
    /// <summary>
    /// 首次达到一、二、三星的奖励
    /// </summary>
    public List<List<LevelReward>> starRewards = new List<List<LevelReward>>();
    public List<LevelReward> vipRewards = new List<LevelReward>();

    /// <summary>
    /// Returns the stored array itself, not a copy, so a caller that edits it changes this config.
    /// </summary>
    public int[] GetTargetIdArry()
    {
        return targetIds;
    }

    public int getFinishGameNumber()
    {
        return finishNumber;
    }

    public float getLimitTime()
    {
        return limitTime;
    }

    public int[] getStarCondition()
    {
        return starConditions;
    }

    /// <summary>
    /// 按本关星级条件算出成绩得到的星数
    /// </summary>
    public int GetStarNumber(float point)
    {
        int stars = 0;
        // The loop never breaks, so the result is one plus the highest index whose threshold the
        // score reaches. For example, with conditions [100, 200, 300] and point 250 it returns 2,
        // and with 50 it returns 0. starConditions must be non-null.
        for (int i = 0; i < starConditions.Length; i++)
        {
            if (point >= starConditions[i])
            {
                stars = i + 1;
            }
        }
        return stars;
    }
}

/// <summary>
/// 配置里的一项奖励
/// </summary>
public class LevelReward
{
    public int itemId;
    public int count;

    /// <summary>
    /// 奖励列表转成物品列表
    /// </summary>
    public static List<Item> ToItems(List<LevelReward> rewards)
    {
        List<Item> items = new List<Item>();
        // A null list gives an empty result. Otherwise each entry becomes one cloned Item carrying
        // its count.
        if (rewards != null)
        {
            foreach (LevelReward r in rewards)
            {
                items.Add(ItemManager.instance.CloneItem(r.itemId, r.count));
            }
        }
        return items;
    }
}
