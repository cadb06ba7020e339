/*
 * Role selection page that shows the chosen role's name and level and places it in the 3D demo
 * scene. It offers two exits, to the fight value panel or the level map. The static OpenFightValue
 * and OpenLevelMap take the calling page's name so RolesUI can reuse them. Each plays the click
 * sound and hides that page before opening the next one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择角色界面：角色名和等级，3D 场景里放上该角色
/// </summary>
public class RolesPanel : MonoBehaviour
{
    public const string Name = "RolesPanel";
    public static RolesPanel instance;

    public Text RoleName;
    public Text RoleLevel;
    public GameObject MidBtns;  //屏幕两边按钮
    public float BtnAppearDelay = 0.5f;

    private int roleId;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示角色 roleId，playSelect 时模型播选中动画
    /// </summary>
    public static void Show(int roleId, bool playSelect = false)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.roleId = roleId;
        instance.RoleName.text = ItemManager.instance.GetItem(roleId).name;
        instance.RoleLevel.text = "Lv." + RoleManager.instance.GetRoleLevel(roleId);
        DemoSceneManager.instance.SetChoiceRole(roleId, playSelect);
    }

    /// <summary>
    /// 两边按钮延迟出现
    /// </summary>
    public void ShowMidBtnDelay()
    {
        // The buttons are hidden at once and turned back on after BtnAppearDelay seconds of scaled
        // time.
        StartCoroutine("showBtnDelay");
    }

    IEnumerator showBtnDelay()
    {
        MidBtns.SetActive(false);
        yield return new WaitForSeconds(BtnAppearDelay);
        MidBtns.SetActive(true);
    }

    public void ShowFightValue()
    {
        OpenFightValue(Name, roleId);
    }

    public void StartGame()
    {
        OpenLevelMap(Name);
    }

    /// <summary>
    /// 从角色页 page 去角色 roleId 的战力界面
    /// </summary>
    public static void OpenFightValue(string page, int roleId)
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(page, false);
        UIFightValuePanel.Show(roleId, false);
    }

    /// <summary>
    /// 从角色页 page 去关卡地图
    /// </summary>
    public static void OpenLevelMap(string page)
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(page, false);
        // The scene camera is hidden only on the way to the level map, not for the fight value
        // panel.
        DemoSceneManager.instance.HideScCamera();
        GameLevelsPanel.Show();
    }
}
