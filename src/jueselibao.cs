/*
 * Role gift panel. Name picks between two panel prefabs according to DataController.UseValidateUI,
 * so Show and Hide resolve the same panel only while that answer stays the same. OnBuy refuses
 * when every role is unlocked; otherwise it logs intent and starts a tag-based payment. On
 * success, buyResult grants each role not yet owned, reports true to the callback and hides.
 * Failure leaves the panel open and does not call back.
 */
using UnityEngine;
using UnityEngine.UI;

public class jueselibao : MonoBehaviour {

    static jueselibao instance;
    public PriceItem BuyPrice;
    public Text textBuyBtn;

    /// <summary>
    /// Used only for the displayed price; the payment itself goes through StartPayByTag.
    /// </summary>
    private int priceId = 46;
    private float tempTime = 0;
    CallBack_Void_B buyCallback;


    private static string Name
    {
        get
        {
            if (DataController.instance.UseValidateUI(true))
            {
                return "jueselibao";
            }
            else
            {
                return "jueselibao_NotStandard";
            }
        }
    }

    public void Awake()
    {
        instance = this;
    }

    public static void Show(int depth = 0, CallBack_Void_B callback = null)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.buyCallback = callback;
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    void initPage()
    {
        MusicManager.instance.PlayRoleGiftSound();
        BuyPrice.Refresh(priceId);
    }

    public void Update()
    {
    }

    public void OnBuy()
    {
        if (RoleManager.instance.IsAllRoleUnlock())
        {
            UIManager.instance.showAlertTip(LanguageManager.GetString("人物已全部解锁"));
        }
        else
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "人物大礼包界面", "购买人物礼包按钮", "");
            LogSender.SaveIntentPayInfo(PayReason.职业礼包, 1017, -1, -1, PayPos.人物礼包界面, "");
            // The callback receives the result plus an id and a count; buyResult uses only the
            // result.
            PaymentManager.instance.StartPayByTag(-1, PaymentName.automFamily, 1, new CallBack_Void_BII(buyResult));
        }
    }

    void buyResult(bool result, int cid, int num) 
    {
        if (result)
        {
            // 获取全部角色
            for (int roleID = 100; roleID < 100 + RoleManager.instance.GetRoleCount(); roleID++)
            {
                // Role ids run from 100 to 100 plus the role count minus 1, so 5 roles gives ids
                // 100 to 104. Only roles with a count of 0 or less receive one copy.
                Item roleItem = ItemManager.instance.GetItem(roleID);
                if (roleItem.Count <= 0)
                    ItemManager.instance.AddItem(roleID, 1);
            }
            UIManager.instance.showAlertTip(LanguageManager.GetString("已获得奥特家族!"));
            if (buyCallback != null)
                buyCallback(true);
            Hide();
        }
    }

    public void OnClose()
    {
        Hide();
    }
}
