/*
 * Combines per-level settings from the config file with per-role progress kept in PlayerPrefs,
 * under keys built from roleId. The role level is worked out from accumulated experience, and each
 * of the five properties has its own saved level. GetRoleProperty turns a level config into a
 * PropertyNode carrying that property's price and unlock level. The one-key total adds up
 * undiscounted prices; callers apply the discount from GetOneKeyDisCount.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个角色的属性培养配置（"RolePropertysConfig" 的一项）：各等级的属性值与价格、各属性的解锁等级。
/// 培养进度（经验、各属性等级、培养得到的战力）存在 PlayerPrefs，不写进配置文件。
/// 属性编号见 RolePropertyId。
/// </summary>
public class RolePropertyConfig
{
    private const int PropertyCount = 5;
    /// <summary>
    /// 一键升级打八折
    /// </summary>
    private const float OneKeyDisCount = 0.8f;

    public int roleId;
    public List<LevelPropertyConfig> pConfigs = new List<LevelPropertyConfig>();
    public PropertyUnlockLevel unLevel = new PropertyUnlockLevel();

    /// <summary>
    /// 某项属性某一等级的配置
    /// </summary>
    public class PropertyNode
    {
        /// <summary>
        /// 该属性解锁所需的角色等级
        /// </summary>
        public int unlockLevel;
        public int upgradeCount;
        /// <summary>
        /// "物品id_数量"
        /// </summary>
        public string price;

        /// <summary>
        /// 升到这一级的价格
        /// </summary>
        public Item GetPriceItem()
        {
            string[] parts = price.Split('_');
            // The price string must be two integers in the form id_count, so "1_500" gives a
            // cloned item 1 with count 500; int.Parse throws on anything else.
            return ItemManager.instance.CloneItem(int.Parse(parts[0]), int.Parse(parts[1]));
        }
    }

    /// <summary>
    /// 角色经验（internal：不写进配置文件）
    /// </summary>
    internal int Experience
    {
        get { return PlayerPrefs.GetInt("RoleExperience_" + roleId, 0); }
    }

    public void AddExperence(int exNum)
    {
        PlayerPrefs.SetInt("RoleExperience_" + roleId, Experience + exNum);
    }

    /// <summary>
    /// 按经验算出的角色等级（1 起，每级经验见 pConfigs[level - 1].experence）
    /// </summary>
    public int GetRoleLevel()
    {
        int level = 1;
        int ex = Experience;
        // Experience is spent level by level. With thresholds 100 and 200 and 250 experience:
        // 250≥100 leaves 150 at level 2, then 150<200 stops, so the result is level 2. It never
        // exceeds pConfigs.Count.
        while (level < pConfigs.Count && ex >= pConfigs[level - 1].experence)
        {
            ex -= pConfigs[level - 1].experence;
            level++;
        }
        return level;
    }

    /// <summary>
    /// 属性当前等级，0 为未培养
    /// </summary>
    public int GetPropertyLevel(int propertyId)
    {
        return PlayerPrefs.GetInt("RoleProperty_" + roleId + "_" + propertyId, 0);
    }

    public void SetPropertyLevel(int propertyId, int level)
    {
        PlayerPrefs.SetInt("RoleProperty_" + roleId + "_" + propertyId, level);
        // The event goes out after the value is written, so listeners read the new level.
        GameEventDispatcher.dispatcherEvent(this, new UI_RolePropertyUpgradeEvent(propertyId));
    }

    /// <summary>
    /// 培养累计得到的战力
    /// </summary>
    public void AddFightValue(int value)
    {
        string key = "RolePropertyFightValue_" + roleId;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + value);
    }

    /// <summary>
    /// 属性 propertyId 在 level 级的配置；level 小于 1 时取当前等级（未培养取 1 级）
    /// </summary>
    public PropertyNode GetRoleProperty(int propertyId, int level)
    {
        if (level < 1)
        {
            level = Mathf.Max(GetPropertyLevel(propertyId), 1);
        }
        // Levels above the list reuse the last entry, and upgradeCount is shared by all properties
        // at a given level.
        LevelPropertyConfig cfg = pConfigs[Mathf.Min(level, pConfigs.Count) - 1];
        PropertyNode node = new PropertyNode();
        node.upgradeCount = cfg.upgradeCount;
        switch ((RolePropertyId)propertyId)
        {
            case RolePropertyId.attack:
                node.unlockLevel = unLevel.attackUnlockLevel;
                node.price = cfg.attackPrice;
                break;
            case RolePropertyId.critRate:
                node.unlockLevel = unLevel.critRateUnlockLevel;
                node.price = cfg.critRatePrice;
                break;
            case RolePropertyId.critDemage:
                node.unlockLevel = unLevel.critDemageUnlockLevel;
                node.price = cfg.critDemagePrice;
                break;
            case RolePropertyId.propDuration:
                node.unlockLevel = unLevel.propDuratuonUnlockLevel;
                node.price = cfg.propDurationPrice;
                break;
            // Any id outside the first four, including out-of-range ones, gets the coin addition
            // values.
            default:
                node.unlockLevel = unLevel.coinAdditionUnlockLevel;
                node.price = cfg.coinAdditionPrice;
                break;
        }
        return node;
    }

    /// <summary>
    /// 一键把已解锁的属性升到角色等级的总价（金币，未打折）
    /// </summary>
    public int GetOneKeyUpgradePrice()
    {
        // The cap here is RolePropertyManager's current role level, not this config's
        // experience-based GetRoleLevel.
        int rLevel = RolePropertyManager.instance.GetRoleLevel();
        int total = 0;
        for (int i = 0; i < PropertyCount; i++)
        {
            // Properties whose unlock level is above the role level add nothing.
            if (rLevel < GetRoleProperty(i, -1).unlockLevel)
            {
                continue;
            }
            for (int j = GetPropertyLevel(i) + 1; j <= rLevel; j++)
            {
                // Sums every level still to buy. A property at level 2 with role level 5 adds the
                // prices of levels 3, 4 and 5. Only Count is added, whatever the item id.
                total += GetRoleProperty(i, j).GetPriceItem().Count;
            }
        }
        return total;
    }

    public float GetOneKeyDisCount()
    {
        return OneKeyDisCount;
    }

    public bool IsAllPropertyMaxLevel()
    {
        return GetUnMaxProperty().Count == 0;
    }

    /// <summary>
    /// 未满级的属性编号
    /// </summary>
    public List<int> GetUnMaxProperty()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < PropertyCount; i++)
        {
            // A property is maxed once its level reaches the number of level configs.
            if (GetPropertyLevel(i) < pConfigs.Count)
            {
                ids.Add(i);
            }
        }
        return ids;
    }
}
