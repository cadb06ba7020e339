/*
 * Gift panel that refreshes its price on enable and hands buy and shop requests to OpenEggManager,
 * passing its pool, price id and model anchor.
 */
using UnityEngine;

/// <summary>
/// 武器 / 铠甲礼包界面（WeaponGiftPanel、ArmorGiftPanel）：付礼包价格后开蛋模块从 from 奖池抽一件，展示它的模型；可去商店
/// </summary>
public class EggGiftPanel : MonoBehaviour
{
    public OpenEggFrom from;
    public int priceId;
    public PriceItem BuyPrice;
    public Transform modelPos;

    void OnEnable()
    {
        BuyPrice.Refresh(priceId);
    }

    public void OnBuy()
    {
        MusicManager.instance.PlayBtnClick();
        OpenEggManager.Instance.OpenGift(from, priceId, modelPos);
    }

    public void OnShop()
    {
        MusicManager.instance.PlayBtnClick();
        OpenEggManager.Instance.eggInf.ShowShop();
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        // Hides by the panel's name with the "(Clone)" suffix that Unity adds to instances
        // removed.
        UIManager.instance.HidePanel(name.Replace("(Clone)", ""), false);
    }
}
