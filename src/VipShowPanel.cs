/*
 * Shows the VIP panel with the current VIP name and a preview of the next level's name and
 * privilege texts. It also shows the upgrade button and the upgrade price. Show opens the panel
 * through UIManager and then refreshes it through the static instance. Awake registers for item
 * count and item upgrade events, so the panel redraws itself after the VIP card changes, including
 * after a successful upgrade payment. The listeners stay registered until OnDestroy, even while
 * the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP 界面：当前等级、下一级的特权和升级价格，升级按钮
/// </summary>
public class VipShowPanel : MonoBehaviour
{
    public const string Name = "VipShowPanel";
    private static VipShowPanel instance;

    public Text curLevelName;
    public Text nextLevelName;
    public Text[] privileges;
    public PriceItem upgradePrice;
    public GameObject upgradeBtn;

    void Awake()
    {
        // Show uses this instance, so the panel object must have woken before Show calls Refresh
        // on it.
        instance = this;
        GameEventDispatcher.addListener(ItemCountChangeEvent.Evt_Tag, OnVipChange);
        GameEventDispatcher.addListener(ItemUpgradeEvent.Evt_Tag, OnVipChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(ItemCountChangeEvent.Evt_Tag, OnVipChange);
        GameEventDispatcher.removeListener(ItemUpgradeEvent.Evt_Tag, OnVipChange);
    }

    /// <summary>
    /// 打开 VIP 界面，from 为打开它的界面（统计用）
    /// </summary>
    public static void Show(string from)
    {
        HowinLog.Log("VIP 界面 from " + from);
        // Adding 200 to the top panel's z places this panel above everything already open.
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 200);
        instance.Refresh();
    }

    private void OnVipChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent countEvt = evt as ItemCountChangeEvent;
        ItemUpgradeEvent upEvt = evt as ItemUpgradeEvent;
        // The item id comes from whichever of the two listened event types arrived; only VIP card
        // changes on an active panel trigger a redraw.
        ItemID id = countEvt != null ? countEvt.itemId : upEvt.itemId;
        if (id == ItemID.VIP && gameObject.activeSelf)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        VipManager vip = VipManager.instance;
        int level = vip.getVipLevel();
        // Level 0 shows a localized label instead of a config name, since level 0 has no card.
        curLevelName.text = level > 0 ? vip.getVIPNameByLevel(level) : LanguageManager.GetString("非VIP");
        bool hasNext = vip.hasNextLevel();
        upgradeBtn.SetActive(hasNext);
        // At max level the preview falls back to the current level's message.
        VIPPanelShowMessage message = vip.getVIPShowMessage(hasNext ? level + 1 : level);
        nextLevelName.text = message.levelName;
        // Texts beyond the message count are hidden, and messages beyond the available Text slots
        // are not shown: 3 messages across 5 Texts fill the first three and hide the last two.
        for (int i = 0; i < privileges.Length; i++)
        {
            privileges[i].gameObject.SetActive(i < message.showMessages.Count);
            if (i < message.showMessages.Count)
            {
                privileges[i].text = message.showMessages[i];
            }
        }
        if (hasNext)
        {
            // The price is only redrawn when there is a next level; the upgrade button is hidden
            // otherwise.
            upgradePrice.Refresh(vip.GetVipUpgradePrice());
        }
    }

    public void OnUpgrade()
    {
        MusicManager.instance.PlayBtnClick();
        // The panel is not refreshed here; it redraws from the item events when the payment
        // succeeds.
        VipManager.instance.OnUpgradeVip();
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
    }
}
