/*
 * Static store for G_DataType ints. Reads go through an in-memory cache, filled from PlayerPrefs
 * on first access, and every write updates the cache and saves at once. Aliased enum members share
 * a value with their target, so they read and write the same entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数值（G_DataType）的读写，存档在 PlayerPrefs
/// </summary>
public static class GameDataManager
{
    private static Dictionary<G_DataType, int> cache = new Dictionary<G_DataType, int>();

    private static string Key(G_DataType type)
    {
        return "G_" + type;
    }

    /// <summary>
    /// 读数值：fromCache 为 false 时直接读存档
    /// </summary>
    public static int getVali(G_DataType type, bool fromCache = true)
    {
        int val;
        if (fromCache && cache.TryGetValue(type, out val))
        {
            return val;
        }
        // Even when fromCache is false, the value read refreshes the cache. A fresh save defaults
        // the role id to RoleStartId and everything else to 0.
        val = PlayerPrefs.GetInt(Key(type), type == G_DataType.player_role_id ? RoleManager.RoleStartId : 0);
        cache[type] = val;
        return val;
    }

    public static void setVal(G_DataType type, int val)
    {
        cache[type] = val;
        PlayerPrefs.SetInt(Key(type), val);
        PlayerPrefs.Save();
    }

    public static void addVal(G_DataType type, int val)
    {
        // Example: COIN at 40 plus 5 stores 45.
        setVal(type, getVali(type) + val);
    }

    /// <summary>
    /// 拾取物加到对应的数值
    /// </summary>
    public static void addVal(PickUpType type, int val)
    {
        // Only coins are counted; other pickup types change nothing.
        switch (type)
        {
            case PickUpType.金币:
                addVal(G_DataType.COIN, val);
                break;
        }
    }

    /// <summary>
    /// 本包的渠道
    /// </summary>
    public static GameChannel getCurrentChannel()
    {
        return GameChannel.DEFAULT;
    }

    /// <summary>
    /// 当前角色 id（没选过时是第一个角色）
    /// </summary>
    public static int getCurrentRoleId()
    {
        int roleId = getVali(G_DataType.player_role_id);
        // Any stored value below RoleStartId, including 0, maps to the first role.
        return roleId < RoleManager.RoleStartId ? RoleManager.RoleStartId : roleId;
    }

    /// <summary>
    /// 当前角色的序号（从 0 开始）
    /// </summary>
    public static int getCurrentRoleIndex()
    {
        return getCurrentRoleId() - RoleManager.RoleStartId;
    }

    /// <summary>
    /// 当前（选中的）宠物 id
    /// </summary>
    public static int getCurrentPetId()
    {
        return PetManager.SharedPetManager().GetSelectedPetId();
    }
}
