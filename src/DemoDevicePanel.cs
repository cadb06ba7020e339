/*
 * Show opens the panel, stores the device id, where it was opened from and a close callback, then
 * refreshes. RefreshPage fills the texts and picks among three states: not owned (buy), owned
 * below max (one-key max), or at max (no price). It also rebuilds the device model at the demo
 * scene's weapon position, with particles only at max. Item count and upgrade events refresh the
 * panel while it is active, so it updates after a purchase. OnClose goes back to the fight-value
 * view, to the role list, or to the callback, depending on where the panel was opened from.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 神光棒界面：名字、等级、技能，购买 / 一键满级，技能预览；模型放在 3D 场景的武器位置
/// </summary>
public class DemoDevicePanel : MonoBehaviour
{
    public const string Name = "DemoDevicePanel";
    public static DemoDevicePanel instance;

    public Text nameText;
    public Text levelText;
    public Text skillText;
    public Text BtnText;
    public PriceItem BuyPrice;

    private int deviceId;
    private OpenUIFrom enterFrom;
    private CallBack_Void closeCallback;

    void Awake()
    {
        instance = this;
        // Subscribing here and unsubscribing in OnDestroy keeps the subscriptions tied to the
        // panel's lifetime.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemChange);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemChange);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemChange);
    }

    public static void Show(int _deviceId, OpenUIFrom from = OpenUIFrom.UIFight, int depth = 0, CallBack_Void callback = null)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.deviceId = _deviceId;
        instance.enterFrom = from;
        instance.closeCallback = callback;
        instance.RefreshPage();
    }

    private void RefreshPage()
    {
        Item item = ItemManager.instance.GetItem(deviceId);
        DeviceConfig cfg = DeviceManager.instance.GetDeviceConfig(deviceId);
        bool isMax = DeviceManager.instance.IsDeviceMaxLevel(deviceId);
        nameText.text = item.name;
        skillText.text = cfg.SkillName;
        levelText.text = item.Count > 0 ? "Lv." + item.Level : LanguageManager.GetString("未获得");
        // The price is hidden only when the device is owned and at max level, which is the case
        // that shows 已满级.
        BuyPrice.gameObject.SetActive(item.Count <= 0 || !isMax);
        if (item.Count <= 0)
        {
            BtnText.text = LanguageManager.GetString("立即购买");
            BuyPrice.Refresh(cfg.payConfigId);
        }
        else if (!isMax)
        {
            BtnText.text = LanguageManager.GetString("一键满级");
            BuyPrice.Refresh(cfg.OneKeyPriceID);
        }
        else
        {
            BtnText.text = LanguageManager.GetString("已满级");
        }

        Transform pos = DemoSceneManager.instance.weaponPos.transform;
        // Old children are cleared first, so only the current device's model stays at the weapon
        // position.
        pos.DeleteAllChild();
        DeviceManager.instance.GetDeviceModel(deviceId, pos).GetComponent<UIDeviceModelCtrl>().ShowPartis(item.Count > 0 && isMax);
    }

    private void OnItemChange(object sender, GameEvent evt)
    {
        // Events that arrive while the panel is hidden are ignored.
        if (gameObject.activeSelf)
        {
            RefreshPage();
        }
    }

    /// <summary>
    /// 未获得时购买，已获得时一键满级
    /// </summary>
    public void OnBuyClick()
    {
        MusicManager.instance.PlayBtnClick();
        DeviceConfig cfg = DeviceManager.instance.GetDeviceConfig(deviceId);
        if (ItemManager.instance.GetItem(deviceId).Count <= 0)
        {
            PayTools.BuyItem(deviceId, cfg.payConfigId, 1, PayPos.TanchuangZhanli);
        }
        else if (!DeviceManager.instance.IsDeviceMaxLevel(deviceId))
        {
            // The upgrade targets DeviceManager's maximum level.
            PayTools.UpgradeMaxItem(deviceId, cfg.OneKeyPriceID, DeviceManager.instance.DeviceMaxLevel, PayPos.TanchuangZhanli);
        }
    }

    public void OnClickSkill()
    {
        // The preview opens at depth 500 and receives the same origin and callback, so it can
        // return the same way.
        PreviewPanel.Show(deviceId, PreviewType.预览神光棒, 500, enterFrom, closeCallback);
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
        // The model is removed on every close, whatever the origin.
        DemoSceneManager.instance.weaponPos.transform.DeleteAllChild();
        if (enterFrom == OpenUIFrom.UIFight)
        {
            UIFightValuePanel.Show(GameDataManager.getCurrentRoleId(), false);
            DemoSceneManager.instance.SetChoiceRole(GameDataManager.getCurrentRoleId(), false);
            DemoSceneManager.instance.ToggleCameraAni(true, false);
        }
        else if (enterFrom == OpenUIFrom.GameRun)
        {
            if (closeCallback != null)
            {
                closeCallback();
            }
        }
        else
        {
            // The device's offset from DeviceStartId becomes the same offset from RoleStartId, so
            // the second device opens the second role.
            RolesPanel.Show(deviceId - DeviceManager.instance.DeviceStartId + RoleManager.RoleStartId, true);
        }
    }
}
