using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开始场景的角色界面：显示选中角色的名字和等级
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

    /// <summary>roleId 为 -1 时显示当前选中的角色</summary>
    public static void Show(int roleId)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.roleId = roleId < 0 ? GameDataManager.getCurrentRoleId() : roleId;
        instance.RoleName.text = ItemManager.instance.GetItem(instance.roleId).name;
        instance.RoleLevel.text = "Lv." + RoleManager.instance.GetRoleLevel(instance.roleId);
    }
}
