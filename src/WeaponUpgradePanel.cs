/*
 * Opens the weapon upgrade panel above the topmost panel and fills in the weapon's name and level
 * from its item in ItemManager. Show relies on the static instance that Awake sets, so the panel
 * must have woken before the fields are written.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武器升级界面：武器名和等级
/// </summary>
public class WeaponUpgradePanel : MonoBehaviour
{
    public const string Name = "WeaponUpgradePanel";
    private static WeaponUpgradePanel instance;

    public Text WeaponName;
    public Text WeaponLevel;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int weaponId)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 200);
        Item weapon = ItemManager.instance.GetItem(weaponId);
        instance.WeaponName.text = weapon.name;
        // The level is shown with an "Lv." prefix, so level 3 reads "Lv.3".
        instance.WeaponLevel.text = "Lv." + weapon.Level;
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
    }
}
