/*
 * Shows a role's name, its level against the max level, the blood at its current level and the
 * one-key max-level price, and hands a one-key upgrade to PayTools. Show writes everything through
 * the static instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色升级界面：角色名、等级、血量，一键满级价格
/// </summary>
public class RoleUpgradePanel : MonoBehaviour
{
    public const string Name = "RoleUpgradePanel";
    private static RoleUpgradePanel instance;

    public Text RoleName;
    public Text RoleLevel;
    public Text Blood;
    public PriceItem OneKeyPrice;

    private int roleId;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int roleId)
    {
        // Opened 200 above the current top panel so it covers whatever is showing. ShowPanel comes
        // first so the panel exists and instance is set before the fields below are written.
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 200);
        instance.roleId = roleId;
        int level = RoleManager.instance.GetRoleLevel(roleId);
        instance.RoleName.text = ItemManager.instance.GetItem(roleId).name;
        instance.RoleLevel.text = "Lv." + level + "/" + RoleManager.instance.GetRoleMaxLevel();
        instance.Blood.text = RoleManager.instance.getRoleLevelAttr(roleId, level).blood + "";
        instance.OneKeyPrice.Refresh(RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice);
    }

    public void OnOneKeyUpgrade()
    {
        MusicManager.instance.PlayBtnClick();
        // Only a role below the max level is sent to payment; at max level the click just plays
        // the sound.
        if (RoleManager.instance.GetRoleLevel(roleId) < RoleManager.instance.GetRoleMaxLevel())
        {
            PayTools.UpgradeMaxLevel(roleId, RoleManager.instance.GetRoleMaxLevel(), RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice, PayPos.TanchuangZhanli);
        }
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
    }
}
