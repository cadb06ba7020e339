/*
 * Runs a seven-day sign-in panel that stores the next reward index and last claim time through
 * PlayerUtils. On enable and after each claim it redraws the seven slots as claimed, claimable or
 * locked. A claim adds the configured item, advances the index and stamps the time, allowing at
 * most one claim per calendar day.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-editable data for one day's reward: the item and count granted, plus the text key and
/// sprite used for display.
/// </summary>
[Serializable]
public class UILoginRewardConfig
{
    public int itemId;
    public int count;
    public string Name;
    public string SpriteName;
}
public class DailyLoginPanel : MonoBehaviour {
	public const string Name = "DailyLoginPanel";

    /// <summary>
    /// This array and rewardItems are parallel, indexed by day 0 to 6.
    /// </summary>
    public UILoginRewardConfig[] rewardConfigs = new UILoginRewardConfig[7];

    public UILoginRewardItem[] rewardItems = new UILoginRewardItem[7];

    public Text TipsLbl;
    public string[] TipsText;
    public Text BtnName;
	void OnEnable () {
        RefreshPage();
	}
    /// <summary>
    /// Count of rewards already claimed, which is also the index of the next day to claim; defaults
    /// to 0.
    /// </summary>
    public int DailyRewardIndex
    {
        get
        {
            return PlayerUtils.GetInt("UIDailyRewardIndex",0);
        }
        set
        {
            PlayerUtils.Save("UIDailyRewardIndex", value);
        }
    }

    /// <summary>
    /// Stored as a tick string; the default is DateTime.MinValue, so before any claim the year test
    /// in CanGetRewardToday always passes.
    /// </summary>
    public DateTime LastDailyRewardTime
    {
        get
        {
            string key = "UILastDailyRewardTime", val;
            DateTime minTime = DateTime.MinValue;
            val = PlayerUtils.GetString(key, minTime.Ticks.ToString());
            return new DateTime(long.Parse(val));
        }
        set
        {
            PlayerUtils.Save("UILastDailyRewardTime", value.Ticks.ToString());
        }
    }

    private void RefreshPage()
    {
        int index = DailyRewardIndex;
        int itemState = 0;
        // With index 3 on a new day, slots 0 to 2 show claimed, slot 3 claimable and slots 4 to 6
        // locked.
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (i < index)
            {
                itemState = 2;//已领取
            }
            else if (i == index && CanGetRewardToday())
            {
                //可领取
                itemState = 1;
            }
            else
            {
                itemState = 0;
            }

            rewardItems[i].Init(rewardConfigs[i], itemState);
            rewardItems[i].CreateModel(rewardConfigs[i].itemId);
        }
        BtnName.text =  CanGetRewardToday() ? LanguageManager.GetString("签 到"):LanguageManager.GetString("已签到");
        // Tips use entry index*2 while claimable and index*2-1 after claiming; claimable at index
        // 2 shows entry 4, and after the claim raises the index to 3 it shows entry 5.
        if (TipsText.Length > index)
        {
            if (CanGetRewardToday())
            {
                TipsLbl.text = LanguageManager.GetString(TipsText[index * 2]);
            }
            else
            {
                TipsLbl.text = LanguageManager.GetString(TipsText[index * 2 - 1]);
            }
        }
    }

    private bool CanGetRewardToday()
    {
        DateTime lastTime = LastDailyRewardTime;
        DateTime nowTime = DateTime.Now;
        // After seven claims nothing more can be collected.
        if (DailyRewardIndex >= 7)
            return false;
        // A new day is an earlier day-of-year or an earlier year; a claim on the last day of one
        // year checked on the first day of the next fails the first test but passes the second.
        if (
            lastTime.DayOfYear < nowTime.DayOfYear ||
            lastTime.Year < nowTime.Year)
        {
            return true;
        }
        return false;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
    public void OnGetRewardClick()
    {
        MusicManager.instance.PlayBtnClick();
	    // Without internet, mobile data is switched on and the SDK is re-initialised after 3
	    // seconds; the claim below proceeds either way.
	    if(!PaymentManager.instance.paymentSdk.isHaveInternet)
	    {
		    PaymentManager.instance.paymentSdk.SetMobileNet(true);
		    Invoke("InitSDK",3.0f);
	    }
        if (CanGetRewardToday())
        {
            //发送日志
            AldeniaManager.instance.logSender.SendPageLog(false,"七日礼包界面","领取奖励按钮","");
            int prevIndex = DailyRewardIndex;
            // The cloned item supplies the granted ID, count and display name for the tip.
            Item prevItem = ItemManager.instance.CloneItem(rewardConfigs[DailyRewardIndex].itemId, rewardConfigs[DailyRewardIndex].count);
            ItemManager.instance.AddItem(prevItem.itemId, prevItem.Count);
            UIManager.instance.showMyTips(LanguageManager.GetString("恭喜你获得") + prevItem.Count + LanguageManager.GetString("个") + prevItem.name, true);
            // Index and timestamp are saved before RefreshPage so the redraw shows the slot as
            // claimed and the button as already signed.
            DailyRewardIndex = DailyRewardIndex + 1;
            LastDailyRewardTime = DateTime.Now;
            RefreshPage();
        }
        else {
            UIManager.instance.showMyTips(LanguageManager.GetString("今日奖励已领取"), true);
        }
    }
	void InitSDK()
	{
		PaymentManager.instance.paymentSdk.InitOperator();
		ButtonText.Init();
	}
}
