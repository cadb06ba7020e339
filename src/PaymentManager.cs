/*
 * Holds the charge-point catalog, loaded from ChargeConfig when the lazy singleton is first used,
 * and runs payments through paymentSdk. The Start methods find a chargeConfig by item and count,
 * by tag, or by id, then hand it to the private Pay. On success Pay adds the money to a running
 * total in PlayerPrefs and, if asked, grants the item. Finish then logs the outcome, notifies
 * onPayResult and calls the caller's callback, in that order. A missing charge point goes straight
 * to Finish as a failure, without contacting the SDK.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计费：计费点目录（ChargeConfig）和经计费 SDK（paymentSdk）的付费。只有付费成功才发放。
/// </summary>
public class PaymentManager
{
    /// <summary>
    /// 计费点类别
    /// </summary>
    public enum ChargeType
    {
        /// <summary>
        /// 货币
        /// </summary>
        currency,
        /// <summary>
        /// 物品（商店里卖的）
        /// </summary>
        item,
    }

    /// <summary>
    /// 付费结果：resultCode 1 成功、0 失败；alreadyAddToUserData 物品是否已发放
    /// </summary>
    public delegate void PayResultListener(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData);

    static PaymentManager _instance;
    public static PaymentManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PaymentManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 计费 SDK
    /// </summary>
    public BillingSdk paymentSdk = new BillingSdk();

    /// <summary>
    /// 每次付费结束时通知
    /// </summary>
    public PayResultListener onPayResult;

    /// <summary>
    /// PlayerPrefs key for the running total of money paid.
    /// </summary>
    private const string ChargeTotalKey = "charge_total";

    private List<ChargeItem> chargeItems = new List<ChargeItem>();

    private PaymentManager()
    {
        FileUtil.loadConfig("ChargeConfig", ref chargeItems, null);
    }

    /// <summary>
    /// 类别、物品、数量对应的计费点（没有时是 chargeId 为 -1、0 元的空计费点）
    /// </summary>
    public chargeConfig getChargeConfig(ChargeType type, int itemId, int count)
    {
        // The first match on type, item and count across all groups wins.
        foreach (ChargeItem ci in chargeItems)
        {
            foreach (chargeConfig c in ci.content)
            {
                if (c.type == type && c.itemId == itemId && c.count == count)
                {
                    return c;
                }
            }
        }
        HowinLog.Error("没有计费点: " + type + " item " + itemId + " x" + count);
        // The fallback is a new object that carries only the requested type, item and count.
        return new chargeConfig { type = type, itemId = itemId, count = count };
    }

    /// <summary>
    /// 按 id 取计费点（没有时同上）
    /// </summary>
    public chargeConfig getChargeItem(int chargeId)
    {
        foreach (ChargeItem ci in chargeItems)
        {
            foreach (chargeConfig c in ci.content)
            {
                if (c.chargeId == chargeId)
                {
                    return c;
                }
            }
        }
        HowinLog.Error("没有计费点: " + chargeId);
        return new chargeConfig();
    }

    /// <summary>
    /// 按标签取计费点组，没有时为 null
    /// </summary>
    public ChargeItem FindChargeItemByTag(string tag)
    {
        foreach (ChargeItem ci in chargeItems)
        {
            if (ci.tag == tag)
            {
                return ci;
            }
        }
        HowinLog.Error("没有计费标签: " + tag);
        // Callers must handle null. StartPayByTag turns it into a failed payment.
        return null;
    }

    /// <summary>
    /// 累计付费金额（元）
    /// </summary>
    public float getChargeCount()
    {
        // Returns 0 when nothing has been paid yet.
        return PlayerPrefs.GetFloat(ChargeTotalKey, 0f);
    }

    /// <summary>
    /// 买 count 个 itemId：付费成功后发放
    /// </summary>
    public void StartBuyItem(int requestCode, int itemId, int count, CallBack_Void_BII callback = null)
    {
        // Only item and count are matched here, not type. The null check keeps the first match
        // even though the loops keep running. If nothing matches, charge stays null and Pay
        // reports failure.
        chargeConfig charge = null;
        foreach (ChargeItem ci in chargeItems)
        {
            foreach (chargeConfig c in ci.content)
            {
                if (charge == null && c.itemId == itemId && c.count == count)
                {
                    charge = c;
                }
            }
        }
        Pay(requestCode, charge, true, callback);
    }

    public void StartBuyItem(int requestCode, ItemID itemId, int count, CallBack_Void_BII callback = null)
    {
        StartBuyItem(requestCode, (int)itemId, count, callback);
    }

    /// <summary>
    /// 买标签对应的礼包：付费成功后发放礼包物品（礼包内容由调用者发放）
    /// </summary>
    public void StartPayByTag(int requestCode, string tag, int count, CallBack_Void_BII callback)
    {
        ChargeItem ci = FindChargeItemByTag(tag);
        // Only the first charge point of the group is used. A missing or empty group becomes a
        // failed payment.
        Pay(requestCode, ci == null || ci.content.Count == 0 ? null : ci.content[0], true, callback);
    }

    /// <summary>
    /// 按计费点付费，不发放（调用者在成功后发放）
    /// </summary>
    public void StartPayByChargeId(int requestCode, int chargeId, CallBack_Void_BII callback)
    {
        chargeConfig charge = getChargeItem(chargeId);
        // A charge with a negative id, such as a lookup fallback, is treated as missing.
        Pay(requestCode, charge.chargeId < 0 ? null : charge, false, callback);
    }

    private void Pay(int requestCode, chargeConfig charge, bool grant, CallBack_Void_BII callback)
    {
        if (charge == null)
        {
            HowinLog.Error("计费点不存在，付费失败 (request " + requestCode + ")");
            Finish(requestCode, false, -1, 0, false, callback);
            return;
        }
        // The SDK receives the charge id, the item's display name from ItemManager, and the price.
        paymentSdk.pay(charge.chargeId, ItemManager.instance.GetItem(charge.itemId).name, charge.money, paid =>
        {
            if (paid)
            {
                // The total is updated before the item is granted. For example, a stored 6 plus a
                // charge of 30 saves 36.
                PlayerPrefs.SetFloat(ChargeTotalKey, getChargeCount() + charge.money);
                PlayerPrefs.Save();
                if (grant)
                {
                    ItemManager.instance.AddItem(charge.itemId, charge.count);
                }
            }
            // The added flag is true only when the payment succeeded and this call was set to
            // grant.
            Finish(requestCode, paid, charge.chargeId, charge.count, paid && grant, callback);
        });
    }

    private void Finish(int requestCode, bool paid, int chargeId, int count, bool added, CallBack_Void_BII callback)
    {
        HowinLog.Log("付费结果 request " + requestCode + ", charge " + chargeId + ": " + (paid ? "成功" : "失败"));
        if (onPayResult != null)
        {
            // The listener gets 1 or 0 and is called before the caller's callback. A missing
            // charge point reports chargeId -1 and count 0.
            onPayResult(requestCode, paid ? 1 : 0, chargeId, added);
        }
        if (callback != null)
        {
            callback(paid, chargeId, count);
        }
    }
}
