/*
 * Runs the pet gift pack purchase panel. The panel prefab name depends on a DataController
 * setting, and Show stores an optional callback, plays the gift sound and refreshes the displayed
 * price from priceId. OnBuy refuses when every pet is already unlocked; otherwise it logs the
 * intent and starts a payment. BuyResult grants every pet not yet owned on success, then reports
 * the result to the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class chongwulibao : MonoBehaviour {

    private static chongwulibao instance;

    private int priceId = 47;//价格读取的索引

    public PriceItem BuyPrice;//物品

    public Text textBuyBtn;//购买按钮

    private CallBack_Void_B m_BuyCallBack;//购买回调函数

    private static string Name
    {
        get
        {
            // Show and Hide both read this property when called, so they act on the same panel as
            // long as the setting has not changed between calls.
            if (DataController.instance.UseValidateUI(true))
            {
                return "chongwulibao1";
            }
            else
            {
                return "chongwulibao1_NotStandard";
            }
        }

    }

    // 初始化
    void Awake()
    {
        instance = this;
    }
    public static void Show(int depth = 0, CallBack_Void_B _callBack = null)
    {
        UIManager.instance.ShowPanel(Name, depth);

        instance.m_BuyCallBack = _callBack;

        instance.initPage();
    }



    private void initPage()
    {
        MusicManager.instance.PlayPetGiftSound();
        BuyPrice.Refresh(priceId);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }



    /// <summary>
    /// 购买
    /// </summary>
    public void OnBuy()
    {
        // Checked before any logging or payment starts, so an owner of every pet never reaches the
        // purchase.
        if (PetManager.SharedPetManager().IsAllPetGot())
        {
            UIManager.instance.showAlertTip(LanguageManager.GetString("宠物已全部解锁"));
            return;
        }

        AldeniaManager.instance.logSender.SendPageLog(false, "宠物大礼包界面", "购买按钮", "");

        //购买大礼包
        LogSender.SaveIntentPayInfo(PayReason.PayForCommodity, 1503, -1, -1, PayPos.PetGift, "");
        PaymentManager.instance.StartPayByTag(-1,"petGifts",1, new CallBack_Void_BII(BuyResult));
    }


    private void BuyResult(bool result, int cid, int num)
    {
        if (result)
        {
            int petModelStartId = 31;

            // Each id in the range is granted only when its count is zero or below, so pets
            // already owned are skipped.
            for (int i = petModelStartId; i < petModelStartId + PetManager.SharedPetManager().GetPetCount(); i++)
            {
                if ( ItemManager.instance.GetItem(i).Count <= 0 )
                    ItemManager.instance.AddItem(i, 1);
            }

            Vector3 tempV3 = new Vector3(0f, 100f, 0f);
            Vector3 tempV31 = new Vector3(0f, 250f, 0f);
            Vector3 tempV32 = new Vector3(0f, 400f, 0f);
            UIManager.instance.showMyTips("已获得奥特联盟!", true, tempV3, tempV31, tempV32);
            OnClose();
        }

        // The callback runs on success and on failure alike, receiving the payment result.
        if (m_BuyCallBack != null)
        {
            m_BuyCallBack(result);
        }
    }

    public void OnClose()
    {
        Hide();
    }
}
