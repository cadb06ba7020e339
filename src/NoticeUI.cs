/*
 * Shows a reusable confirm dialog with a message, a confirm button labeled buy or OK (or a
 * caller-given label), an optional price and, on iOS, a free-video button. The static Show
 * overloads open the panel through UIManager and then fill it through the instance set in Awake.
 * The stored callback receives true from OnConfirm and false from Close, or from a close that
 * happens before any answer. Closing optionally plays the open animations in reverse and hides the
 * panel after DelayTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NoticeUI : MonoBehaviour
{
    private const string Name = "NoticeUI";
    public static NoticeUI instance;

    public Text labMessage;
    /// <summary>
    /// Replaced on every ShowPage, so an earlier caller's callback is dropped if a new question
    /// opens first.
    /// </summary>
    private CallBack_Void_B callback;
    public PriceItem priceItem;
    public Text btnText;

    [HowinInspectorLabel("动画时间")]
    public float DelayTime = 0f;
    /// <summary>
    /// Wait used by closeDelay, set in OnClose: DelayTime when animating, otherwise 0.
    /// </summary>
    private float tempDelayTime = 0;
    [HowinInspectorLabel("使用动画")]
    public bool OpenWithAni;
    public SimpleTweenAni[] OpenAnis;

    //促使免费的视屏播放
    public PlayFreeVideoButton getFreeItemBtn;

    public Text getFreeBtnText;
    /// <summary>
    /// True once OnConfirm or Close has answered the callback; this keeps closeDelay from sending a
    /// second false.
    /// </summary>
    bool answered = false;

    public static void Show(string message, CallBack_Void_B callback, PayConfigItem payItem, bool showCurrency, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(message, callback, payItem, showCurrency);
    }

    void Awake()
    {
        instance = this;
    }


    void ShowPage(string message, CallBack_Void_B callback, PayConfigItem payItem, bool showCurrency)
    {
        // Reset so a reused panel treats the new question as unanswered.
        answered = false;
        labMessage.text = message;
        this.callback = callback;

        if (payItem != null)
        {
            priceItem.gameObject.SetActive(true);
            btnText.text = LanguageManager.GetString("购买");
            priceItem.Refresh(payItem.id);
        }
        else
        {
            priceItem.gameObject.SetActive(false);
            btnText.text = LanguageManager.GetString("确定");
        }
        // This overload always hides the free-video button.
        getFreeItemBtn.gameObject.SetActive(false);

        if (OpenWithAni)
        {
            foreach (var ani in OpenAnis)
            {
                ani.PlayForward();
            }
        }
    }

    public void OnConfirm()
    {
        answered = true;
        // Hides at once without the reverse animation; the callback runs after hiding.
        UIManager.instance.HidePanel(Name, false);
        if (callback != null)
        {
            callback(true);
        }
    }

    /// <summary>
    /// Reports false before closing, so closeDelay skips its own false.
    /// </summary>
    public void Close()
    {
        MusicManager.instance.PlayBtnClick();
        answered = true;
        if (callback != null)
        {
            callback(false);
        }
        OnClose();
    }

    /// <summary>
    /// Calling OnClose alone leaves answered false, so closeDelay reports false after the wait.
    /// </summary>
    public void OnClose()
    {
        tempDelayTime = OpenWithAni ? DelayTime : 0;
        if (OpenWithAni)
        {
            foreach (var ani in OpenAnis)
            {
                ani.PlayReverse();
            }
        }
        // Started by name, so renaming closeDelay breaks the close.
        StartCoroutine("closeDelay");
    }

    IEnumerator closeDelay()
    {
        // Example: with OpenWithAni true and DelayTime 0.3, the reverse animation gets 0.3 s
        // before the panel is hidden.
        yield return new WaitForSeconds(tempDelayTime);
        if (!answered)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
        UIManager.instance.HidePanel(Name, false);
    }

    /// <summary>
    /// 促成去获得免费物品的需求
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="_btnLabel">Btn label.</param>
    /// <param name="callback">Callback.</param>
    /// <param name="payItem">Pay item.</param>
    /// <param name="showCurrency">If set to <c>true</c> show currency.</param>
    /// <param name="depth">Depth.</param>
    public static void Show(string message, string _btnLabel, CallBack_Void_B callback, PayConfigItem payItem, bool showCurrency, int depth = 0, int itemId = -1)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(message, _btnLabel, callback, payItem, showCurrency, itemId);
    }

    void ShowPage(string message, string _btnLabel, CallBack_Void_B callback, PayConfigItem payItem, bool showCurrency,
        int itemId)
    {
        answered = false;
        labMessage.text = message;
        this.callback = callback;

        if (payItem != null)
        {
            priceItem.gameObject.SetActive(true);
            btnText.text = _btnLabel;
            priceItem.Refresh(payItem.id);
        }
        else
        {
            priceItem.gameObject.SetActive(false);
            btnText.text = _btnLabel;
        }

        // On iOS or in iOS test mode the free-video button shows, granting 5000 for COIN and 10
        // for DIAMONDS; other item IDs keep whatever giveCoinNum and label it last had.
        if (Application.platform == RuntimePlatform.IPhonePlayer || TestIOS.instance.isTestIOS)
        {
            getFreeItemBtn.gameObject.SetActive(true);
            if (itemId == (int) ItemID.COIN)
            {
                getFreeItemBtn.giveCoinNum = 5000;
                getFreeBtnText.text = LanguageManager.GetString("免费金币");
            }
            if (itemId == (int)ItemID.DIAMONDS)
            {
                getFreeItemBtn.giveCoinNum = 10;
                getFreeBtnText.text = LanguageManager.GetString("免费钻石");
            }

        }
        else
        {
            getFreeItemBtn.gameObject.SetActive(false);
        }

        if (OpenWithAni)
        {
            foreach (var ani in OpenAnis)
            {
                ani.PlayForward();
            }
        }
    }
}
