/*
 * Manages VIP state, where the VIP level is stored as the level of the VIP card in ItemManager and
 * a count of 0 means level 0. The per-level table is loaded from VipConfig once, when the lazily
 * created singleton is first used. Upgrading runs OnUpgradeVip, which gets the price id from the
 * next level's config and pays through PayTools. When the payment succeeds, it calls levelUp and
 * then OnVIPLevelUp. The daily-reward date and the free-resurrect counters are kept in PlayerPrefs
 * under the three keys below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP：等级即 VIP 卡（ItemID.VIP）的等级；每日奖励、免费复活次数、加成和升级价格来自 VipConfig
/// </summary>
public class VipManager
{
    /// <summary>
    /// 一个 VIP 等级的配置
    /// </summary>
    public class VipLevelConfig
    {
        public int level;
        public VIPPanelShowMessage message = new VIPPanelShowMessage();
        /// <summary>
        /// 升到这一级的价格 id
        /// </summary>
        public int upgradePriceId = -1;
        public List<Item> dailyReward = new List<Item>();
        public int resurrectCount;
        /// <summary>
        /// 金币加成，如 "10%"
        /// </summary>
        public string coinAdd = "0%";
        /// <summary>
        /// 得分加成，如 "10%"
        /// </summary>
        public string scoreAdd = "0%";
    }

    static VipManager _instance;
    public static VipManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VipManager();
            }
            return _instance;
        }
    }

    private const string DailyRewardKey = "vip_daily_reward_day";
    private const string ResurrectCountKey = "vip_free_resurrect_count";
    private const string ResurrectTimeKey = "vip_free_resurrect_time";

    /// <summary>
    /// Entries are matched by their level field, so their order in the list does not matter.
    /// </summary>
    private List<VipLevelConfig> levels = new List<VipLevelConfig>();

    private VipManager()
    {
        // The table is read only here, so it does not change for the rest of the session.
        FileUtil.loadConfig("VipConfig", ref levels, null);
    }

    /// <summary>
    /// Returns the first entry whose level matches. An unknown level gets a fresh default config
    /// with an empty name, no reward, 0 resurrects, "0%" bonuses and price id -1, and that default
    /// is not added to the list.
    /// </summary>
    private VipLevelConfig GetConfig(int level)
    {
        foreach (VipLevelConfig c in levels)
        {
            if (c.level == level)
            {
                return c;
            }
        }
        return new VipLevelConfig { level = level };
    }

    /// <summary>
    /// 当前 VIP 等级（没有 VIP 卡时为 0）
    /// </summary>
    public int getVipLevel()
    {
        Item card = ItemManager.instance.GetItem(ItemID.VIP);
        // A card with a count of 0 gives level 0 whatever level is stored on it.
        return card.Count > 0 ? card.Level : 0;
    }

    /// <summary>
    /// This is true if any configured level is above the current one; for example, with levels 1 to
    /// 5 configured, it is false only at level 5.
    /// </summary>
    public bool hasNextLevel()
    {
        foreach (VipLevelConfig c in levels)
        {
            if (c.level > getVipLevel())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 升一级（第一次是得到 VIP 卡）
    /// </summary>
    public void levelUp()
    {
        if (!hasNextLevel())
        {
            return;
        }
        // The next level is taken before the card is added, while the level still reads 0, so the
        // first upgrade gives level 1.
        int next = getVipLevel() + 1;
        Item card = ItemManager.instance.GetItem(ItemID.VIP);
        if (card.Count <= 0)
        {
            ItemManager.instance.AddItem(ItemID.VIP, 1);
        }
        ItemManager.instance.SetLevel((int)ItemID.VIP, next);
    }

    /// <summary>
    /// 升级之后：记日志
    /// </summary>
    public void OnVIPLevelUp()
    {
        HowinLog.Log("VIP 升级为 " + getVIPNameByLevel(getVipLevel()));
    }

    /// <summary>
    /// 升到下一级的价格 id，满级时为 -1
    /// </summary>
    public int GetVipUpgradePrice()
    {
        // The price comes from the config of the level being bought, not the current one.
        return hasNextLevel() ? GetConfig(getVipLevel() + 1).upgradePriceId : -1;
    }

    /// <summary>
    /// 付费升到下一级
    /// </summary>
    public void OnUpgradeVip()
    {
        int priceId = GetVipUpgradePrice();
        // A negative id means there is no next level or the next level has no price, so nothing is
        // charged.
        if (priceId < 0)
        {
            return;
        }
        PayTools.Pay(PayTools.GetPrice(priceId), result =>
        {
            // Only a paid result changes the level; OnVIPLevelUp runs after levelUp so its log
            // shows the new level's name.
            if (result)
            {
                levelUp();
                OnVIPLevelUp();
            }
        });
    }

    public string getVIPNameByLevel(int level)
    {
        return GetConfig(level).message.levelName;
    }

    public VIPPanelShowMessage getVIPShowMessage(int level)
    {
        return GetConfig(level).message;
    }

    /// <summary>
    /// 每日奖励今天是否还能领（今天没领过）
    /// </summary>
    public bool isTodayCanGetDailyReward()
    {
        // A missing key gives "", which never equals a date, so the reward is claimable on first
        // use; the check uses the device's local date, so it opens again after local midnight.
        return PlayerPrefs.GetString(DailyRewardKey, "") != DateTime.Now.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// 领取今天的每日奖励（发放并记下今天），返回奖励
    /// </summary>
    public List<Item> getDailyReward()
    {
        List<Item> rewards = new List<Item>();
        // This method does not check isTodayCanGetDailyReward itself, so callers must. The day is
        // saved before the items are granted.
        PlayerPrefs.SetString(DailyRewardKey, DateTime.Now.ToString("yyyy-MM-dd"));
        PlayerPrefs.Save();
        foreach (Item r in GetConfig(getVipLevel()).dailyReward)
        {
            // Each configured entry becomes an item with the same id and count. It is added to the
            // inventory and returned so the caller can show what was given.
            Item item = ItemManager.instance.CloneItem(r.itemId, r.Count);
            ItemManager.instance.AddItem(item.itemId, item.Count);
            rewards.Add(item);
        }
        return rewards;
    }

    /// <summary>
    /// 某一级每天的免费复活次数（level 小于 0 为当前等级）
    /// </summary>
    public int GetVipRessurectCount(int level)
    {
        // A negative argument reads the current level: at VIP 2, passing -1 returns level 2's
        // resurrectCount.
        return GetConfig(level < 0 ? getVipLevel() : level).resurrectCount;
    }

    /// <summary>
    /// 今天已用的免费复活次数
    /// </summary>
    public int TodayFreeResurrectCount
    {
        get
        {
            // Nothing in this class resets this count per day; that is left to the code that reads
            // it together with LastFreeResurrectTime.
            return PlayerPrefs.GetInt(ResurrectCountKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(ResurrectCountKey, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 上次免费复活的时间
    /// </summary>
    public DateTime LastFreeResurrectTime
    {
        get
        {
            // The value is stored as a tick count string. When the key is missing, the getter
            // returns DateTime.MinValue, and long.Parse throws if the stored text is not numeric.
            return new DateTime(long.Parse(PlayerPrefs.GetString(ResurrectTimeKey, DateTime.MinValue.Ticks.ToString())));
        }
        set
        {
            PlayerPrefs.SetString(ResurrectTimeKey, value.Ticks.ToString());
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The bonus is returned as the config string, such as "10%"; any parsing is left to the
    /// caller.
    /// </summary>
    public string getBuffCoinAdd()
    {
        return GetConfig(getVipLevel()).coinAdd;
    }

    public string getBuffScoreAdd()
    {
        return GetConfig(getVipLevel()).scoreAdd;
    }
}
