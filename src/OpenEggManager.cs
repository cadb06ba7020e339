/*
 * Draws random items from weighted pools, which are loaded from LotteryConfig when the lazily
 * created singleton is first accessed. GetSingleItem makes one weighted draw. GetOpenEggItem
 * repeats it SuperCount times and can force the first slot. The draw methods only create Item
 * copies. OpenGift ties a single draw to a payment, adds the item to the inventory and shows its
 * model through eggInf.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开蛋（抽奖）：按抽奖配置（LotteryConfig）的权重随机抽物品；只抽不发放，发放由界面做
/// </summary>
public class OpenEggManager
{
    /// <summary>
    /// 奖池里的一项：count 个 itemId，权重 weight
    /// </summary>
    public class LotteryEntry
    {
        public int itemId;
        public int count;
        public int weight;
    }

    /// <summary>
    /// 一个来源的奖池
    /// </summary>
    public class LotteryPool
    {
        public OpenEggFrom from;
        public List<LotteryEntry> items = new List<LotteryEntry>();
    }

    /// <summary>
    /// 十连抽的次数
    /// </summary>
    public const int SuperCount = 10;

    static OpenEggManager _instance;
    public static OpenEggManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new OpenEggManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 开蛋模块调用游戏的接口
    /// </summary>
    public OpenEggInf eggInf = new OpenEggInfImpl();

    private List<LotteryPool> pools = new List<LotteryPool>();

    private OpenEggManager()
    {
        // Pools are loaded once, when the singleton is constructed.
        FileUtil.loadConfig("LotteryConfig", ref pools, null);
    }

    private LotteryPool GetPool(OpenEggFrom from)
    {
        foreach (LotteryPool pool in pools)
        {
            if (pool.from == from)
            {
                return pool;
            }
        }
        // An unknown source falls back to the first pool, so the config must contain at least one
        // pool.
        HowinLog.Error("没有奖池 " + from + "，用第一个奖池");
        return pools[0];
    }

    public Item GetSingleItem(OpenEggFrom from)
    {
        LotteryPool pool = GetPool(from);
        int total = 0;
        foreach (LotteryEntry e in pool.items)
        {
            total += e.weight;
        }
        // The roll is an integer from 0 up to total minus one. With weights [5, 3, 2] the total is
        // 10. A roll of 6 fails the first entry (6 ≥ 5), drops to 1, then lands on the second
        // entry (1 < 3).
        int roll = Random.Range(0, total);
        foreach (LotteryEntry e in pool.items)
        {
            if (roll < e.weight)
            {
                return ItemManager.instance.CloneItem(e.itemId, e.count);
            }
            roll -= e.weight;
        }
        // This is reached only when no entry caught the roll, as when all weights are 0 and the
        // roll is 0. The pool's item list must not be empty here.
        LotteryEntry last = pool.items[pool.items.Count - 1];
        return ItemManager.instance.CloneItem(last.itemId, last.count);
    }

    /// <summary>
    /// 十连抽；itemId 大于 0 时第一个必出该物品
    /// </summary>
    public OpenEggItem GetOpenEggItem(OpenEggFrom from, int itemId)
    {
        OpenEggItem result = new OpenEggItem();
        for (int i = 0; i < SuperCount; i++)
        {
            result.items.Add(GetSingleItem(from));
        }
        // All ten draws still happen. The forced item then replaces slot 0 with a count of 1.
        if (itemId > 0)
        {
            result.items[0] = ItemManager.instance.CloneItem(itemId, 1);
        }
        return result;
    }

    /// <summary>
    /// 礼包开蛋：付 priceId，付成功从 from 奖池抽一件发放，播开蛋音效，在 container 里展示它的模型
    /// </summary>
    public void OpenGift(OpenEggFrom from, int priceId, Transform container)
    {
        // Everything inside runs only when the payment callback reports success, which for money
        // prices may arrive later from the billing SDK.
        PayTools.Pay(PayTools.GetPrice(priceId), result =>
        {
            if (result)
            {
                Item item = GetSingleItem(from);
                ItemManager.instance.AddItem(item.itemId, item.Count);
                eggInf.PlayOneShot();
                // The container is cleared before the new model is placed, so only the latest
                // prize is shown.
                container.DeleteAllChild();
                eggInf.GetShowModel(from, item.itemId, container);
            }
        });
    }
}
