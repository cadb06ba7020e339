/*
 * Offers a fixed gift purchase: initPage plays its sound, shows the priceId price and places the
 * gift in the preview box. The gift camera is hidden while payment runs and restored on any
 * result. On success, flag is set, the callback gets true and the panel closes. Otherwise OnClose
 * reports false. OnClose also resets the preview box, updates the game levels gift icon and hides
 * the panel.
 */
using UnityEngine;

public class RobotGiftPanel : MonoBehaviour {

    private const string Name = "RobotGiftPanel";
    private static RobotGiftPanel instance;
    public PriceItem BuyPrice;
    private int priceId = 57;
    private CallBack_Void_B buyCallback;
    /// <summary>
    /// Set only on success, so OnClose does not report a failure after a purchase.
    /// </summary>
    private bool flag = false;

    void Awake()
    {
        instance = this;
    }

    public static void Show(CallBack_Void_B callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.buyCallback = callback;
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    private void initPage()
    {
        MusicManager.instance.PlayRobotGiftSound();
        flag = false;
        BuyPrice.Refresh(priceId);
        DemoSceneManager.instance.PrevBox.ShowRobotGift();
    }

    public void OnBuy()
    {
        DemoSceneManager.instance.PrevBox.HideRobotGiftCamera();
        // Buys item 21 at priceId, quantity 1, with buyResult as the callback.
        PayTools.BuyItem(21, priceId, 1, PayPos.机甲礼包界面, buyResult);
    }

    void buyResult(bool result)
    {
        DemoSceneManager.instance.PrevBox.ShowRobotGiftCamera();
        if (result)
        {
            flag = true;
            if (buyCallback != null)
                buyCallback(true);
            OnClose();
            UIManager.instance.showAlertTip(LanguageManager.GetString("恭喜你获得机甲礼包"));
        }
    }

    public void OnClose()
    {
        if (!flag)
        {
            if (buyCallback != null)
                buyCallback(false);
        }
        DemoSceneManager.instance.PrevBox.Reset();
        if (GameLevelsPanel.instance != null)
            GameLevelsPanel.instance.RobotGiftIcon.SetActive(ItemManager.instance.GetItem(ItemID.机甲礼包).Count <= 0);
        Hide();
    }
}
