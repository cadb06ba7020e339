/*
 * Start-scene version of the role page that shows the current or a given role and places it in the
 * 3D scene. It reuses RolesPanel's static helpers, passing its own panel name so this page is the
 * one hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开始场景的角色界面：显示选中角色的名字和等级，3D 场景里放上该角色；去战力界面或关卡地图
/// </summary>
public class RolesUI : MonoBehaviour
{
    public const string Name = "DemoRolesPanel1";
    public static RolesUI instance;

    public Text RoleName;
    public Text RoleLevel;

    private int roleId;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // While Is_Preload is set, enabling does not refresh; otherwise every enable reshows the
        // current role from GameDataManager.
        if (!LoadingGameUI.Is_Preload)
        {
            Refresh(GameDataManager.getCurrentRoleId());
        }
    }

    /// <summary>
    /// roleId 为 -1 时显示当前选中的角色
    /// </summary>
    public static void Show(int roleId)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.Refresh(roleId < 0 ? GameDataManager.getCurrentRoleId() : roleId);
    }

    private void Refresh(int _roleId)
    {
        roleId = _roleId;
        RoleName.text = ItemManager.instance.GetItem(roleId).name;
        RoleLevel.text = "Lv." + RoleManager.instance.GetRoleLevel(roleId);
        DemoSceneManager.instance.SetChoiceRole(roleId, false);
    }

    public void ShowFightValue()
    {
        RolesPanel.OpenFightValue(Name, roleId);
    }

    public void StartGame()
    {
        RolesPanel.OpenLevelMap(Name);
    }
}
