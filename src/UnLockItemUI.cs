/*
 * A confirmation popup for buying an item. Show opens the panel, fills the labels for the given
 * id, and then stores the callback and the pay position. ShowPage chooses the price config id from
 * role, equip or armor data according to the item's tag, and builds the price text from
 * PayTools.GetPrice. Confirming calls PayTools.BuyItem. Success reports true to the callback,
 * while failure or closing reports false, and both cases hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买解锁弹框
/// </summary>
public class UnLockItemUI : MonoBehaviour
{
    public const string Name = "UnlockItemPanel";
    private static UnLockItemUI instance;

    public Text priceLabel;
    public Text roleName;
    public Image roleAvatar;

    private int itemID = -1;
    /// <summary>
    /// Only the three known tags overwrite this field. Any other tag keeps the value from the
    /// previous Show, or 1 on first use.
    /// </summary>
    private int priceId = 1;
    private PayPos paypos;
    private CallBack_Void_B callback;
    public static void Show(int roleId, CallBack_Void_B _callBack, PayPos payId)
    {
        UIManager.instance.ShowPanel(Name, 300);
        // ShowPage does not use the callback, so it is safe to store the callback after the page
        // is filled.
        instance.ShowPage(roleId);
        instance.callback = _callBack;
        instance.paypos = payId;
    }

    //显示信息
    void ShowPage(int roleId)
    {
        itemID = roleId;
        Item it = ItemManager.instance.GetItem(roleId);

        /*
         *      所需价格id
         */

        if (it.tag == "role")
        {
            priceId = RoleManager.instance.getRoleAttr(roleId).unlockPayConfigId;
        }
        else if (it.tag == "equip")
        {
            priceId = EquipManagerV2.instance.GetEquipAttribute(roleId).m_Config.payConfigId;
        }
        else if (it.tag == "armor")
        {
            priceId = UIArmorManager.instance.GetArmorConfig(roleId).buyPrice;
        }

        if (roleAvatar != null)
        {
            ImageUtil.SetSprite(roleAvatar, it.spriteName);
            roleAvatar.SetSizeByScale(350);
        }
        PayPrice price = PayTools.GetPrice(priceId);
        // An item price shows the amount followed by the item's name; any other pay type shows the
        // amount followed by the currency word.
        if(price.payType == PayType.ITEM)
        {
            Item item = ItemManager.instance.GetItem(price.itemId);
            priceLabel.text = LanguageManager.GetString("是否花费") + price.payNum + item.name;
        }
        else
        {
            priceLabel.text = LanguageManager.GetString("是否花费") + price.payNum + LanguageManager.GetString("元");
        }
        roleName.text = LanguageManager.GetString("购买") + it.name + "?";
    }

    //初始化
    void Awake()
    {
        instance = this;
    }

    //关闭
    public void OnClose()
    {
        if (callback != null)
            callback(false);
        UIManager.instance.HidePanel(Name, true);
    }

    public void HidePanel()
    {
        if(callback != null)
            callback(true);
        UIManager.instance.HidePanel(Name, true);
    }

    //确定
    public void OnConfirm()
    {
        // The item id and price id used here are the ones ShowPage stored for the current Show.
        PayTools.BuyItem(itemID, priceId, 1, paypos, BuyResult);
    }

    //点击背景关闭
    public void OnButtonClick()
    {
    }

    //买回调
    public void BuyResult(bool result)
    {
        if (result)
        {
            HidePanel();
        }
        else
        {
            // A failed purchase goes through OnClose, so the caller receives false and the panel
            // is hidden.
            OnClose();
        }
    }
}
