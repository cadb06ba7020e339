/*
 * Lazily created singleton that loads the device list once, in its constructor, from the packaged
 * "DeviceConfig". Ownership and level are read from ItemManager's item with the same id. Role
 * lookups take the first config whose targetRoleId matches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神光棒（设备）管理：id 从 DeviceStartId 起（每个角色一根），读 "DeviceConfig"；等级就是设备物品的等级
/// </summary>
public class DeviceManager
{
    private static DeviceManager _instance;
    public static DeviceManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DeviceManager();
            }
            return _instance;
        }
    }

    public int DeviceStartId = 300;
    public int DeviceMaxLevel = 5;

    private List<DeviceConfig> configs = new List<DeviceConfig>();

    private DeviceManager()
    {
        // Loaded with canUpdate false, so only the Resources copy is read; if that copy is
        // missing, the list stays empty.
        FileUtil.loadConfig("DeviceConfig", ref configs, null, false);
    }

    public int DeviceCount
    {
        get { return configs.Count; }
    }

    public DeviceConfig GetDeviceConfig(int id)
    {
        return configs.Find(c => c.id == id);
    }

    public Item GetDeviceItem(int id)
    {
        return ItemManager.instance.GetItem(id);
    }

    /// <summary>
    /// 角色的专属神光棒
    /// </summary>
    public int GetDeviceIdByRole(int roleId)
    {
        DeviceConfig cfg = configs.Find(c => c.targetRoleId == roleId);
        // -1 means the role has no device; the current-role checks below pass it on to ItemManager
        // unchanged.
        return cfg == null ? -1 : cfg.id;
    }

    /// <summary>
    /// 设备模型（没有美术资源时是空白占位），放到 parent 下归位
    /// </summary>
    public GameObject GetDeviceModel(int id, Transform parent)
    {
        // Loads the prefab named "Devices/UIDevice" plus the id, and makes sure the clone has a
        // UIDeviceModelCtrl before parenting it.
        GameObject go = Object.Instantiate(Resources.Load("Devices/UIDevice" + id) as GameObject);
        if (go.GetComponent<UIDeviceModelCtrl>() == null)
        {
            go.AddComponent<UIDeviceModelCtrl>();
        }
        go.transform.SetParentAndInit(parent);
        return go;
    }

    public List<int> GetLockedDeviceId()
    {
        List<int> ids = new List<int>();
        foreach (DeviceConfig cfg in configs)
        {
            // A device is locked while its item count is zero or below.
            if (ItemManager.instance.GetItem(cfg.id).Count <= 0)
            {
                ids.Add(cfg.id);
            }
        }
        return ids;
    }

    public bool IsAllDeviceGot()
    {
        return GetLockedDeviceId().Count == 0;
    }

    public bool IsDeviceMaxLevel(int id)
    {
        // A level at or above DeviceMaxLevel, 5 by default, counts as maxed.
        return ItemManager.instance.GetItem(id).Level >= DeviceMaxLevel;
    }

    /// <summary>
    /// 当前角色的神光棒已获得
    /// </summary>
    public bool IsGetCurrentDevice()
    {
        return ItemManager.instance.GetItem(GetDeviceIdByRole(GameDataManager.getCurrentRoleId())).Count > 0;
    }

    public bool IsCurDeviceMaxLevel()
    {
        return IsDeviceMaxLevel(GetDeviceIdByRole(GameDataManager.getCurrentRoleId()));
    }
}
