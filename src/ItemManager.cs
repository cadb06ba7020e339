/*
 * Lazy singleton holding item configs loaded from ItemConfig and a cache of live items. GetItem
 * clones a config on first use, overlays the saved count and level from PlayerPrefs and caches it,
 * so later calls return the same object. AddItem, UseItem and SetLevel change that cached item,
 * save to PlayerPrefs and dispatch a change event.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品管理：物品配置（ItemConfig）加上玩家的数量和等级（存档）
/// </summary>
public class ItemManager
{
    static ItemManager _instance;
    public static ItemManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ItemManager();
            }
            return _instance;
        }
    }

    private Dictionary<int, Item> configs = new Dictionary<int, Item>();
    private Dictionary<int, Item> items = new Dictionary<int, Item>();

    private ItemManager()
    {
        List<Item> list = new List<Item>();
        FileUtil.loadConfig("ItemConfig", ref list, null);
        foreach (Item item in list)
        {
            // A duplicate itemId in the config overwrites the earlier entry.
            configs[item.itemId] = item;
        }
    }

    private static string CountKey(int itemId)
    {
        return "item_count_" + itemId;
    }

    private static string LevelKey(int itemId)
    {
        return "item_level_" + itemId;
    }

    /// <summary>
    /// 取物品（不会为 null：配置里没有的物品是只有 id 的空物品）
    /// </summary>
    public Item GetItem(int itemId)
    {
        Item item;
        if (!items.TryGetValue(itemId, out item))
        {
            Item config;
            // Cloning keeps the cached item separate from the config; unknown ids get a bare item
            // with default values.
            item = configs.TryGetValue(itemId, out config) ? config.Clone(config.Count) : new Item { itemId = itemId };
            item.Count = PlayerPrefs.GetInt(CountKey(itemId), item.Count);
            item.Level = PlayerPrefs.GetInt(LevelKey(itemId), item.Level);
            items[itemId] = item;
        }
        return item;
    }

    public Item GetItem(ItemID itemId)
    {
        return GetItem((int)itemId);
    }

    /// <summary>
    /// 物品的一份拷贝，数量为 count
    /// </summary>
    public Item CloneItem(int itemId, int count)
    {
        return GetItem(itemId).Clone(count);
    }

    /// <summary>
    /// 加物品并存档，发 ItemCountChangeEvent
    /// </summary>
    public void AddItem(int itemId, int count)
    {
        // Zero is ignored, so no save or event happens.
        if (count == 0)
        {
            return;
        }
        Item item = GetItem(itemId);
        // Negative counts subtract, but the total never drops below zero, e.g. 3 + (-5) gives 0.
        item.Count = Mathf.Max(0, item.Count + count);
        SaveCount(item);
    }

    public void AddItem(ItemID itemId, int count)
    {
        AddItem((int)itemId, count);
    }

    /// <summary>
    /// 消耗物品：够才扣，返回是否扣了
    /// </summary>
    public bool UseItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        // Negative requests and shortfalls fail with nothing changed; a count of 0 succeeds and
        // still saves and fires the event.
        if (count < 0 || item.Count < count)
        {
            return false;
        }
        item.Count -= count;
        SaveCount(item);
        return true;
    }

    /// <summary>
    /// 设物品等级并存档，发 ItemUpgradeEvent
    /// </summary>
    public void SetLevel(int itemId, int level)
    {
        Item item = GetItem(itemId);
        item.Level = level;
        PlayerPrefs.SetInt(LevelKey(itemId), level);
        PlayerPrefs.Save();
        GameEventDispatcher.dispatcherEvent(this, new ItemUpgradeEvent(itemId, level));
    }

    private void SaveCount(Item item)
    {
        PlayerPrefs.SetInt(CountKey(item.itemId), item.Count);
        PlayerPrefs.Save();
        // Dispatches the new total after every change that reaches this method.
        GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent(item.itemId, item.Count));
    }
}
