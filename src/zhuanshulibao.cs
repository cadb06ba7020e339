/*
 * Runs the exclusive gift-pack panel. OnBuy pays the fixed price id through PayTools, and on
 * success buyResult gives the three armour parts. It then shows a localized tip and closes the
 * panel. A failed payment leaves the panel open and gives nothing.
 */
using UnityEngine;

/// <summary>
/// 专属礼包界面（奥特武装）
/// </summary>
public class zhuanshulibao : MonoBehaviour
{
    private const string Name = "zhuanshulibao";

    // 与铠甲礼包同价
    private int priceId = 57;

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public void OnBuy()
    {
        PayTools.Pay(PayTools.GetPrice(priceId), buyResult);
    }

    void buyResult(bool result)
    {
        if (result)
        {
            foreach (ItemID part in new[] { ItemID.甲, ItemID.手套, ItemID.靴 })
            {
                // Only parts with a count of 0 are added, so a part the player already owns is not
                // given twice.
                if (ItemManager.instance.GetItem(part).Count <= 0)
                    ItemManager.instance.AddItem(part, 1);
            }
            UIManager.instance.showAlertTip(LanguageManager.GetString("已获得奥特武装!"));
            OnClose();
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
