/*
 * Renders a price in one of two ways: for item payments, an item icon with a count; otherwise the
 * icon is hidden and the text shows a number followed by the localized currency unit.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 价格显示：货币图标和数量，或者“N元”
/// </summary>
public class PriceItem : MonoBehaviour
{
    public Image icon;
    public Text priceText;

    public void Refresh(int priceId)
    {
        // The billing id is resolved through PayTools first.
        Refresh(PayTools.GetPrice(priceId));
    }

    public void Refresh(PayPrice price)
    {
        if (price.payType == PayType.ITEM)
        {
            icon.gameObject.SetActive(true);
            icon.SetSprite(ItemManager.instance.GetItem(price.itemId).spriteName);
            priceText.text = price.payNum.ToString();
        }
        else
        {
            icon.gameObject.SetActive(false);
            priceText.text = price.payNum + LanguageManager.GetString("元");
        }
    }
}
