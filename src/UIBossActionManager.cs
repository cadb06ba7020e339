/*
 * Loads per-boss level action lists from BossActionConfig and picks the action each boss plays on
 * a level. GetBossActions asks every boss's GetLvelConfig for one entry, stamps the boss id and
 * sprite onto it, and sorts the results by positionId. One-time animations are flagged through
 * PlayerUtils per boss and level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIBossActionManager : MonoBehaviour
{
    public static UIBossActionManager instance;
    private List<UIBossAction> bossConfigs = new List<UIBossAction>();
    private List<levelActionConfig> levelActions = new List<levelActionConfig>();
    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        // The callback reruns Initialize when BossActionConfig reports an update.
        FileUtil.loadConfig<List<UIBossAction>>("BossActionConfig", ref bossConfigs, OnCfgUpdateResult,false);
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName== "BossActionConfig")
        {
            Initialize();
        }
    }

    /// <summary>
    /// Linear search that returns the first boss with that id, or null.
    /// </summary>
    public UIBossAction GetBossAction(int booID)
    {
        foreach (UIBossAction item in bossConfigs)
        {
            if (item.boosId == booID)
            {
                return item;
            }
        }

        return null;
    }

    public List<levelActionConfig> GetBossActions(int levelId)
    {
        List<levelActionConfig> list = new List<levelActionConfig>();
        for (int i = 0; i < bossConfigs.Count; i++)
        {
            var item = bossConfigs[i].GetLvelConfig(levelId);
            if (item != null)
            {
                // Writes onto the stored entry itself, not a copy.
                item.boosId = bossConfigs[i].boosId;
                item.spriteName = bossConfigs[i].spriteName;
                list.Add(item);
            }
        }
        // Callers get entries ordered by positionId rather than by boss order.
        return list.OrderBy(s=>s.positionId).ToList();
    }

    [ContextMenu("修改boss动画配置文件")]
    void CreateBossActionConfig()
    {
        List<UIBossAction> list = bossConfigs;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].actionsId = "1,2,3";
        }

        FileUtil.writeConfigToFile("BossActionConfig", list, false);
    }

    [ContextMenu("修改关卡动画配置文件")]
    void CreateLevelConfig()
    {
        List<levelActionConfig> list = new List<levelActionConfig>();
        for (int i = 0; i < 4; i++)
        {
            var item = new levelActionConfig();
            item.actionId = i + 1;
            item.levelId = i + 1;
            item.positionId = i + 1;
            list.Add(item);
        }

        FileUtil.writeConfigToFile("BossActionLevelConfig", list, false);

    }




}

#region 类

public class UIBossAction
{
    public int boosId;
    public string spriteName;
    public string actionsId;
    public List<levelActionConfig> actions = new List<levelActionConfig>();

    /// <summary>
    /// Sorts entries against levelId into the highest level below it, an exact match and the lowest
    /// level above it. Ties below keep the first entry and exact duplicates keep the last. The
    /// entry returned is the stored one, so acType and targetId written here persist on it.
    /// </summary>
    public levelActionConfig GetLvelConfig(int levelId)
    {
        levelActionConfig beforeLevelAction = null;
        levelActionConfig afterLevelAction = null;
        levelActionConfig currentLevelAction = null;
        for (int i = 0; i < actions.Count; i++)
        {
            if (actions[i].levelId < levelId)
            {
                if (beforeLevelAction == null)
                {
                    beforeLevelAction = actions[i];
                }
                else
                {

                    if (beforeLevelAction.levelId < actions[i].levelId)
                    {
                        beforeLevelAction = actions[i];
                    }
                }

            }
            else if (actions[i].levelId == levelId)
            {
                currentLevelAction = actions[i];
            }
            else
            {
                if (afterLevelAction == null)
                {
                    afterLevelAction = actions[i];
                }
                else
                {

                    if (afterLevelAction.levelId > actions[i].levelId)
                    {
                        afterLevelAction = actions[i];
                    }
                }
            }
        }

        // With entries for levels 1 and 3, level 2 returns the level-1 entry as stayIn. Level 4
        // returns the level-3 entry as destroy the first time and null afterwards. Level 5 returns
        // null, because the last entry is not at level 4.
        if (currentLevelAction == null)
        {
            if (afterLevelAction == null)
            {
                if (beforeLevelAction != null && beforeLevelAction.levelId == levelId - 1)
                {
                    if (!IsBossAniPlay(boosId, levelId))
                    {
                        beforeLevelAction.acType = UIBossActionType.destroy;
                        SetIsBossAniPlay(boosId, levelId);
                        return beforeLevelAction;
                    }
                }
            }
            else
            {
                if (beforeLevelAction != null)
                {
                    beforeLevelAction.acType = UIBossActionType.stayIn;
                    return beforeLevelAction;
                }
            }
        }
        else
        {
            if (beforeLevelAction == null)
            {
                currentLevelAction.acType = UIBossActionType.stayIn;
                return currentLevelAction;
            }
            else
            {
                // In that example, the first visit to level 3 returns the level-1 entry as a move
                // with targetId set to the level-3 positionId. Later visits return the level-3
                // entry as stayIn.
                if (!IsBossAniPlay(boosId, levelId))
                {
                    beforeLevelAction.acType = UIBossActionType.move;
                    beforeLevelAction.targetId = currentLevelAction.positionId;
                    SetIsBossAniPlay(boosId, levelId);
                    return beforeLevelAction;
                }
                else
                {
                    currentLevelAction.acType = UIBossActionType.stayIn;
                    return currentLevelAction;
                }
            }
        }
        return null;
    }

    public void SetIsBossAniPlay(int boosId, int levelId)
    {
        // The flag is stored through PlayerUtils under a key of boss and level ids. IsBossAniPlay
        // reads the same key and treats 1 as played.
        PlayerUtils.Save("IsSetIsBossAniPlay" + boosId + "_" + levelId, 1);
    }

    public bool IsBossAniPlay(int boosId, int levelId)
    {
        return PlayerUtils.GetInt("IsSetIsBossAniPlay" + boosId + "_" + levelId, 0) == 1;
    }

}

public class levelActionConfig
{
    public int actionId;
    public int levelId;
    public int positionId;
    /// <summary>
    /// Excluded from serialization. GetBossActions fills it from the owning boss.
    /// </summary>
    [NonSerialized]
    public int boosId;
    public UIBossActionType acType;
    public int targetId;
    public string spriteName;
}

#endregion
