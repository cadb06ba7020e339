/*
 * Shows an armor's name and level. Show opens the panel, then writes the texts through the static
 * instance that Awake stored, so the panel object must have awoken by the time ShowPanel returns.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 铠甲升级界面：铠甲名和等级
/// </summary>
public class ArmorUpgradePanel : MonoBehaviour
{
    public const string Name = "ArmorUpgradePanel";
    private static ArmorUpgradePanel instance;

    public Text ArmorName;
    public Text ArmorLevel;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int armorId)
    {
        // Placing the panel 200 above the current top panel's depth draws it over whatever is
        // already open.
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 200);
        Item armor = ItemManager.instance.GetItem(armorId);
        instance.ArmorName.text = armor.name;
        instance.ArmorLevel.text = "Lv." + armor.Level;
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
    }
}
