/*
 * Lazy singleton that decides whether the starter gift pops up. Only the straggerPackage slot is
 * handled. It is skipped once bought, on iPhone or in iOS test mode, and otherwise shown at most
 * once per local calendar day.
 */
using System;
using UnityEngine;

/// <summary>
/// 礼包推送：进入界面时检查是否弹出礼包（新手礼包未买时每天弹一次，iOS 不弹）
/// </summary>
public class GiftsPushManager
{
    static GiftsPushManager _instance;
    public static GiftsPushManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GiftsPushManager();
            }
            return _instance;
        }
    }

    public void CheckIsShowGift(GiftIndex index)
    {
        CheckIsShowGift((int)index);
    }

    /// <summary>
    /// 检查 index 位置的礼包今天是否要弹出，要弹就弹
    /// </summary>
    public void CheckIsShowGift(int index)
    {
        if (index != (int)GiftIndex.straggerPackage)
        {
            return;
        }
        if (!LTUIInterface.instance.UINewPlayerGifFirst || Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS)
        {
            return;
        }
        // The day is stored before the panel shows, so it appears once per day even if it is
        // closed at once.
        string key = "gift_push_day_" + index, today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString(key, "") == today)
        {
            return;
        }
        PlayerPrefs.SetString(key, today);
        PlayerPrefs.Save();
        LittleGiftPanel.Show(UIManager.instance.GetTopPanelZ() + 500, null);
    }
}
