// Stand-in for the billing SDKs: the operator payment SDK behind PaymentManager.paymentSdk (SMS/operator billing,
// "more games", CU card check) and Apple's StoreKit restore behind IOSPaymentManager. No store is reached: every purchase
// answers unpaid and a restore restores nothing. Only a test's own call may set BillingStandIn.AnswerPaidForTests.
using System;
using UnityEngine;

/// <summary>
/// The stand-in's own switch (not part of any SDK): set only by a test's own call.
/// </summary>
public static class BillingStandIn
{
    /// <summary>
    /// When a test sets it, purchases answer paid; nothing in the game, the host or a setting sets it.
    /// </summary>
    public static bool AnswerPaidForTests;
}

/// <summary>
/// 运营商计费 SDK
/// </summary>
public class BillingSdk
{
    /// <summary>
    /// 是否有网络（打开移动网络后为 true）
    /// </summary>
    public bool isHaveInternet = true;

    public void InitOperator()
    {
        Debug.Log("[Billing] InitOperator");
    }

    public void SetMobileNet(bool on)
    {
        Debug.Log("[Billing] SetMobileNet(" + on + ")");
        isHaveInternet = on;
    }

    /// <summary>
    /// 是否联通卡
    /// </summary>
    public bool isCUCard()
    {
        return false;
    }

    /// <summary>
    /// 更多游戏：不可用
    /// </summary>
    public bool haveMoreGame()
    {
        return false;
    }

    public void startMoreGame()
    {
        Debug.Log("[Billing] startMoreGame: not available");
    }

    /// <summary>
    /// 计费点付费，结果（是否付费成功）经回调返回
    /// </summary>
    public void pay(int chargeId, string productName, float money, Action<bool> callback)
    {
        bool paid = BillingStandIn.AnswerPaidForTests;
        Debug.Log("[Billing] pay " + chargeId + " (" + productName + ", " + money + "): " + (paid ? "paid (test switch)" : "unpaid"));
        if (callback != null)
        {
            callback(paid);
        }
    }
}

/// <summary>
/// iOS 应用内购买
/// </summary>
public class IOSPaymentManager
{
    static IOSPaymentManager _instance;
    public static IOSPaymentManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new IOSPaymentManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 恢复购买：每件恢复的商品回调一次；这里没有购买过的商品，不回调
    /// </summary>
    public void restoreCompletedTransactions(OnIOSPaySuccess callback)
    {
        Debug.Log("[Billing] restoreCompletedTransactions: nothing to restore");
    }
}
