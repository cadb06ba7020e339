#pragma warning disable 0618
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class StoreItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public int ItemId = 1;

    public Text priceText;

    public Text contentTex;

    public int buyCount;

    /// <summary>
    /// Switches Init and OnClick between the item-bundle path and the tagged-gift path.
    /// </summary>
    public bool Is_Gift = false;
    public string m_GiftTag = "superPrivilegeGift";
    /// <summary>
    /// StoreUI hides the entry with gift id 1021 unless DataController allows it and it has not
    /// been bought.
    /// </summary>
    public int m_GiftID = 1021;

    private ScrollRect scrollRect;

    private bool isClick = false;

    public void OnEnable()
    {
        // Found in the ancestors each time the item is enabled; the drag handlers depend on it.
        scrollRect = GetComponentInParent<ScrollRect>();
    }

    public void Init()
    {
        chargeConfig buyItem;
        if (!Is_Gift)
        {
            // The price is looked up by charge type, item id and count.
            buyItem = PaymentManager.instance.getChargeConfig(PaymentManager.ChargeType.item, ItemId, buyCount);
            priceText.text = buyItem.money + LanguageManager.GetString("元");



            // The label is the count followed by the item name, for example buyCount 10 gives "10"
            // plus the name.
            contentTex.text = buyCount + ItemManager.instance.GetItem(ItemId).name;
        }
        else
        {
            ChargeItem StoreChargeItem = PaymentManager.instance.FindChargeItemByTag(m_GiftTag);
            // The gift price comes from the charge id of the tagged item's first content entry.
            buyItem = PaymentManager.instance.getChargeItem(StoreChargeItem.content[0].chargeId);
            priceText.text = buyItem.money + LanguageManager.GetString("元");

            contentTex.text = ItemManager.instance.GetItem(m_GiftID).name;
        }
    }

    public void OnClick()
    {
        MusicManager.instance.PlayBtnClick();

        if (!Is_Gift)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "商店界面", "购买按钮", "ItemId = " + ItemId + "buyCount = " + buyCount);
            // Records the purchase intent before the payment starts.
            LogSender.SaveIntentPayInfo(LogSender.PayReason.START,ItemId,1,buyCount, PayPos.shangdian);
            PaymentManager.instance.StartBuyItem((int)PaymentManager.ChargeType.currency, ItemId, buyCount, BuyCurrencyResult);
        }
        else
        {
            LogSender.SaveIntentPayInfo(LogSender.PayReason.START, m_GiftID, -1, -1, PayPos.shangdian);
            PaymentManager.instance.StartPayByTag(-1, m_GiftTag, 1, BuyGiftResult);
        }
    }

    private void BuyCurrencyResult(bool result, int cid, int num)
    {
        if (result)
        {
            UIManager.instance.showAlertTip(ItemManager.instance.GetItem(ItemId).name + " + " + buyCount);
        }
    }

    /// <summary>
    /// On success, the toast names the gift and the bundled item, ItemId × buyCount is added
    /// locally, and the entry is hidden.
    /// </summary>
    private void BuyGiftResult(bool result, int cid, int num)
    {
        if (result)
        {
            UIManager.instance.showAlertTip(LanguageManager.GetString("恭喜获得") + ItemManager.instance.GetItem(m_GiftID).name + "\n" + ItemManager.instance.GetItem(ItemId).name + " + " + buyCount);
            ItemManager.instance.AddItem(ItemId, buyCount);            
            gameObject.SetActive(false);
        }
    }

    public void OnGiftClick()
    {
        UIManager.instance.showAlertTip(ItemManager.instance.GetItem(ItemId).name + " + " + buyCount);
    }

    /// <summary>
    /// Sets buyCount to 4 before paying, so the success toast reports 4; the price comes from the
    /// item's own price.
    /// </summary>
    public void OnPropClick()
    {
        MusicManager.instance.PlayBtnClick();
        buyCount = 4;

        AldeniaManager.instance.logSender.SendPageLog(false, "商店界面", "购买" + ItemManager.instance.GetItem(ItemId).name + "按钮", ""); 
        PayTools.BuyItem(ItemId, ItemManager.instance.GetItem(ItemId).price, 4, PayPos.shangdian, OnBuyResult);
    }

    public void OnFirstGift()
    {
    }

    private void OnBuyResult(bool result)
    {
        if(result)
        {
            UIManager.instance.showAlertTip(ItemManager.instance.GetItem(ItemId).name + " + " + buyCount);
        }
    }


    public void OnDrag(PointerEventData eventData)
    {
        scrollRect.OnDrag(eventData);
    }

    /// <summary>
    /// After the scroll rect finishes, StoreUI snaps the content to a page position.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        scrollRect.OnEndDrag(eventData);
        StoreUI.instance.MoveGrid();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        scrollRect.OnBeginDrag(eventData);
    }
}
