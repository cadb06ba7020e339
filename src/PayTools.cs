/*
 * Looks up prices in a PayConfig list loaded on the first lookup, and carries out purchases. An
 * ITEM price spends currency through ItemManager, while a MONEY price goes through
 * PaymentManager's charge flow. BuyItem and UpgradeMaxLevel log the purchase intent, call Pay, and
 * apply their effect only when the callback reports success. A currency shortfall reports failure
 * and then opens a confirm dialog that leads to the store.
 */
using System.Collections.Generic;

/// <summary>
/// 价格（PayConfig）和购买：游戏币价格扣物品，人民币价格经 PaymentManager 计费；付成功才发放
/// </summary>
public static class PayTools
{
    private static List<PayConfigItem> configs;

    /// <summary>
    /// -1 means no item is marked, so Reason falls back to the default reason.
    /// </summary>
    private static int specialItemId = -1;
    private static PayReason specialReason;

    /// <summary>
    /// 价格配置，没有时为 null
    /// </summary>
    public static PayConfigItem FindConfig(int priceId)
    {
        // The list is created before loading because it is passed by ref, and it is loaded only on
        // the first lookup.
        if (configs == null)
        {
            configs = new List<PayConfigItem>();
            FileUtil.loadConfig("PayConfig", ref configs, null);
        }
        foreach (PayConfigItem c in configs)
        {
            if (c.id == priceId)
            {
                return c;
            }
        }
        return null;
    }

    /// <summary>
    /// 价格 id 对应的价格（没有配置时是付不了的人民币价格）
    /// </summary>
    public static PayPrice GetPrice(int priceId)
    {
        // Each call builds a new PayPrice, which looks up the config again.
        return new PayPrice(priceId);
    }

    /// <summary>
    /// 付一个价格：游戏币够就扣掉并回调 true，不够回调 false 并弹出付费确认框；人民币价格走计费
    /// </summary>
    public static void Pay(PayPrice price, CallBack_Void_B callback)
    {
        if (price.payType == PayType.MONEY)
        {
            // Money prices are charged by charge id with grant off, so PaymentManager does not add
            // items. Only the success flag reaches the callback.
            PaymentManager.instance.StartPayByChargeId(-1, price.chargeId, (result, chargeId, num) => callback(result));
        }
        else if (ItemManager.instance.UseItem(price.itemId, price.payNum))
        {
            callback(true);
        }
        else
        {
            // The shortfall shown in the dialog is the price minus what is held. For example, a
            // price of 100 with 30 held gives 70.
            int lack = price.payNum - ItemManager.instance.GetItem(price.itemId).Count;
            // The failure callback runs before the dialog opens.
            callback(false);
            ItemID currency = (ItemID)price.itemId;
            // Any currency other than Diamond gets the gold message.
            string msg = currency == ItemID.Diamond ? "钻石不足，是否立即购买?" : "金币不足，是否立即购买?";
            PayConfirmDialog.Show(currency, LanguageManager.GetString(msg), lack, new GoToStore());
        }
    }

    /// <summary>
    /// 买 count 个 itemId，价格为 priceId；成功后发放并回调 true
    /// </summary>
    public static void BuyItem(int itemId, int priceId, int count, PayPos pos, CallBack_Void_B callback = null)
    {
        // Intent is logged before paying, so it is recorded even if the payment fails.
        LogSender.SaveIntentPayInfo(Reason(itemId, PayReason.PayForCommodity), itemId, -1, count, pos, "price " + priceId);
        Pay(GetPrice(priceId), result =>
        {
            if (result)
            {
                ItemManager.instance.AddItem(itemId, count);
            }
            if (callback != null)
            {
                callback(result);
            }
        });
    }

    /// <summary>
    /// 付 priceId 把 itemId 直接升到 maxLevel
    /// </summary>
    public static void UpgradeMaxLevel(int itemId, int maxLevel, int priceId, PayPos pos, CallBack_Void_B callback = null)
    {
        Item item = ItemManager.instance.GetItem(itemId);
        // The log records the item's current level and the target level.
        LogSender.SaveIntentPayInfo(Reason(itemId, PayReason.Level), itemId, item.Level, maxLevel, pos, "price " + priceId);
        Pay(GetPrice(priceId), result =>
        {
            if (result)
            {
                ItemManager.instance.SetLevel(itemId, maxLevel);
            }
            if (callback != null)
            {
                callback(result);
            }
        });
    }

    /// <summary>
    /// 同 UpgradeMaxLevel（参数顺序不同）
    /// </summary>
    public static void UpgradeMaxItem(int itemId, int priceId, int maxLevel, PayPos pos)
    {
        UpgradeMaxLevel(itemId, maxLevel, priceId, pos);
    }

    /// <summary>
    /// 记下接下来要买的物品和付费原因（付费意向统计用）
    /// </summary>
    public static void SetShowSpecialUserBuyItem(int itemId, PayReason reason)
    {
        specialItemId = itemId;
        specialReason = reason;
    }

    private static PayReason Reason(int itemId, PayReason otherwise)
    {
        // Only the marked item gets the stored reason. The mark is not cleared after use, so it
        // applies to later purchases of the same item.
        return itemId == specialItemId ? specialReason : otherwise;
    }

    /// <summary>
    /// 付费确认框：确认就打开商店
    /// </summary>
    private class GoToStore : OnConfirmPaymentListener
    {
        public void OnConfirm()
        {
            // Opens the store at a depth value 200 above the current top panel.
            StoreUI.Show(UIManager.instance.GetTopPanelZ() + 200);
        }

        public void OnCancel()
        {
        }
    }
}
