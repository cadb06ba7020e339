/*
 * Loads the role configs once through a lazy singleton and answers level, ownership and model
 * queries. Per-role progress is never stored here: levels and ownership are read from ItemManager
 * on every call. Several methods accept either a full role id or a zero-based index and convert it
 * with ToRoleId. getRoleAttr, and the methods that pass ids straight to it, match only the full
 * id. The bonus helpers use the current role id and its item level to pick a RoleLevelAttribute.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色管理：角色配置（Resources/RoleConfig.json）、等级属性、解锁和模型。
/// 角色是物品（id 100 起）：拥有 = 物品数量大于 0，等级 = 物品等级，进度由 ItemManager 保存。
/// </summary>
public class RoleManager
{
    public const int RoleStartId = 100;

    static RoleManager _instance;
    public static RoleManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RoleManager();
            }
            return _instance;
        }
    }

    private List<RoleAttribute> roleConfigs = new List<RoleAttribute>();

    private RoleManager()
    {
        FileUtil.loadConfig<List<RoleAttribute>>("RoleConfig", ref roleConfigs, null, false);
    }

    public int GetRoleCount()
    {
        return roleConfigs.Count;
    }

    public int GetRoleMaxLevel()
    {
        // The first config's level count serves as the maximum level for every role.
        return roleConfigs[0].levels.Count;
    }

    /// <summary>
    /// 角色等级：roleId 可以是 id（100 起）或序号（0 起）
    /// </summary>
    public int GetRoleLevel(int roleId)
    {
        return ItemManager.instance.GetItem(ToRoleId(roleId)).Level;
    }

    /// <summary>
    /// 当前角色是否满级
    /// </summary>
    public bool IsCruRoleMaxLevel()
    {
        // The current level is compared against the first role's level count, so level 10 of 10
        // counts as maxed.
        return GetRoleLevel(GameDataManager.getCurrentRoleId()) >= GetRoleMaxLevel();
    }

    public bool IsAllRoleUnlock()
    {
        return GetLockedRoleIds().Count == 0;
    }

    /// <summary>
    /// 还没拥有的角色
    /// </summary>
    public List<int> GetLockedRoleIds()
    {
        List<int> ids = new List<int>();
        foreach (RoleAttribute cfg in roleConfigs)
        {
            if (ItemManager.instance.GetItem(cfg.roleId).Count <= 0)
            {
                ids.Add(cfg.roleId);
            }
        }
        return ids;
    }

    public RoleAttribute getRoleAttr(int roleId)
    {
        foreach (RoleAttribute cfg in roleConfigs)
        {
            if (cfg.roleId == roleId)
            {
                return cfg;
            }
        }
        // Logs an error and returns null when no config has that exact id.
        Debug.LogError("can not find role " + roleId);
        return null;
    }

    /// <summary>
    /// 角色 level 级的属性（超出范围取两端）
    /// </summary>
    public RoleLevelAttribute getRoleLevelAttr(int roleId, int level)
    {
        List<RoleLevelAttribute> levels = getRoleAttr(roleId).levels;
        // The level is clamped to the list: level 0 (an unowned item) reads levels[0], and level
        // 12 with 10 entries reads levels[9].
        return levels[Mathf.Clamp(level, 1, levels.Count) - 1];
    }

    /// <summary>
    /// 新建场景用的角色模型（roleId 可以是 id 或序号）
    /// </summary>
    public GameObject getRoleModel(int roleId)
    {
        return Object.Instantiate(Resources.Load<GameObject>(getRoleAttr(ToRoleId(roleId)).modelPath));
    }

    /// <summary>
    /// 界面用的带武器角色模型预设（由调用者 AddChild 实例化）
    /// </summary>
    public GameObject GetRoleModelWithWeapon(int roleId)
    {
        // Returns the prefab itself, not an instance, and roleId must be the full id.
        return Resources.Load<GameObject>(getRoleAttr(roleId).weaponModelPath);
    }

    #region 当前角色的加成
    public float PlayerSingleRoundCoinAdd()
    {
        return CurrentLevelAttr().coinAdd;
    }

    public float PlayerScoreAdd()
    {
        return CurrentLevelAttr().scoreAdd;
    }

    public float PlayerUserPropTimeAdd()
    {
        return CurrentLevelAttr().propTimeAdd;
    }

    public float PlayerItemDropAdd()
    {
        return CurrentLevelAttr().itemDropAdd;
    }

    private RoleLevelAttribute CurrentLevelAttr()
    {
        int roleId = GameDataManager.getCurrentRoleId();
        return getRoleLevelAttr(roleId, GetRoleLevel(roleId));
    }
    #endregion

    private static int ToRoleId(int roleId)
    {
        // Values below 100 are treated as indexes, so 2 becomes 102 while 105 stays 105.
        return roleId < RoleStartId ? roleId + RoleStartId : roleId;
    }
}
