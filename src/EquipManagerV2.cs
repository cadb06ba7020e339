/*
 * Lazily created singleton that holds every weapon config and one EquipAttribute per id, both
 * built once in the constructor from the packaged "EquipConfig". Ownership and level live in the
 * ItemManager item with the weapon's id, while the imbue level is a separate PlayerPrefs int per
 * weapon. Attribute and status lookups for unknown ids return null or false, but the imbue getters
 * expect a configured id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武器管理：武器 id 从 EquipStartId 起（每个角色一把），读 "EquipConfig"；
/// 等级和进化在武器物品的等级里，附魔等级存 PlayerPrefs。
/// </summary>
public class EquipManagerV2
{
    /// <summary>
    /// Imbue levels run 0..5, so buffDamages is indexed by levels 0 through 5.
    /// </summary>
    public const int ImbueMaxLevel = 5;

    private static EquipManagerV2 _instance;
    public static EquipManagerV2 instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EquipManagerV2();
            }
            return _instance;
        }
    }

    public int EquipStartId = 850;
    /// <summary>
    /// 武器模块对游戏的接口
    /// </summary>
    public EquipInf equipInf = new EquipInfImpl();

    private List<EquipConfig> configs = new List<EquipConfig>();
    /// <summary>
    /// Keyed by config id; if the config repeats an id, the last entry wins.
    /// </summary>
    private Dictionary<int, EquipAttribute> attributes = new Dictionary<int, EquipAttribute>();

    private EquipManagerV2()
    {
        FileUtil.loadConfig("EquipConfig", ref configs, null, false);
        foreach (EquipConfig cfg in configs)
        {
            attributes[cfg.id] = new EquipAttribute(cfg);
        }
    }

    public int GetEquipCount()
    {
        return configs.Count;
    }

    public EquipAttribute GetEquipAttribute(int id)
    {
        EquipAttribute attr;
        // Unknown ids leave attr null, and null is returned.
        attributes.TryGetValue(id, out attr);
        return attr;
    }

    public EquipConfig GetEquipConfig(int id)
    {
        EquipAttribute attr = GetEquipAttribute(id);
        return attr == null ? null : attr.m_Config;
    }

    public Item GetEquipItem(int id)
    {
        return ItemManager.instance.GetItem(id);
    }

    /// <summary>
    /// 角色的专属武器
    /// </summary>
    public int GetEquipidByRole(int roleId)
    {
        // The first match wins; -1 is returned when the role has no weapon.
        foreach (EquipConfig cfg in configs)
        {
            if (cfg.targetRoleId == roleId)
            {
                return cfg.id;
            }
        }
        return -1;
    }

    /// <summary>
    /// 武器模型（没有美术资源时是空白占位），parent 不为空时放到 parent 下归位
    /// </summary>
    public GameObject GetEquipModel(int id, Transform parent = null)
    {
        // Loads "Weapons/UIWeapon" plus the id and adds a UIWeaponModelController if the prefab
        // lacks one.
        GameObject go = Object.Instantiate(Resources.Load("Weapons/UIWeapon" + id) as GameObject);
        if (go.GetComponent<UIWeaponModelController>() == null)
        {
            go.AddComponent<UIWeaponModelController>();
        }
        // Without a parent, the clone stays at the scene root for the caller to place.
        if (parent != null)
        {
            go.transform.SetParentAndInit(parent);
        }
        return go;
    }

    public List<int> GetLockedEquipId()
    {
        List<int> ids = new List<int>();
        foreach (EquipConfig cfg in configs)
        {
            if (ItemManager.instance.GetItem(cfg.id).Count <= 0)
            {
                ids.Add(cfg.id);
            }
        }
        return ids;
    }

    public bool IsAllWeaponGot()
    {
        return GetLockedEquipId().Count == 0;
    }

    public bool IsEquipEvolvable(int id)
    {
        EquipAttribute attr = GetEquipAttribute(id);
        // Unknown ids report false.
        return attr != null && attr.IsEvolvable();
    }

    public bool IsEquipMaxLevel(int id)
    {
        EquipAttribute attr = GetEquipAttribute(id);
        return attr != null && attr.IsMaxLevel();
    }

    /// <summary>
    /// 当前角色的武器已获得
    /// </summary>
    public bool IsGetCurrentEquip()
    {
        // When the current role has no weapon, -1 is passed on to ItemManager.
        return ItemManager.instance.GetItem(GetEquipidByRole(GameDataManager.getCurrentRoleId())).Count > 0;
    }

    public bool IsCurEquipEvolvable()
    {
        return IsEquipEvolvable(GetEquipidByRole(GameDataManager.getCurrentRoleId()));
    }

    #region 附魔
    public int GetImbueLevel(int id)
    {
        // Stored under "EquipImbueLevel_" plus the id; a weapon never imbued reads 0.
        return PlayerPrefs.GetInt("EquipImbueLevel_" + id, 0);
    }

    public bool IsImbueMax(int id)
    {
        return GetImbueLevel(id) >= ImbueMaxLevel;
    }

    public int GetImbueUpPrice(int id)
    {
        return GetEquipConfig(id).imbuePriceId;
    }

    public int GetOneKeyImbuePrice(int id)
    {
        return GetEquipConfig(id).oneKeyImbuePriceId;
    }

    public float GetCurBuffDamage(int id)
    {
        // The level indexes the array directly, so level 0 reads the first entry.
        return GetEquipConfig(id).buffDamages[GetImbueLevel(id)];
    }

    public float GetNextBuffDamage(int id)
    {
        // Capped at the maximum, so a fully imbued weapon reports its current value as the next
        // one.
        return GetEquipConfig(id).buffDamages[Mathf.Min(GetImbueLevel(id) + 1, ImbueMaxLevel)];
    }

    /// <summary>
    /// 花费附魔一级
    /// </summary>
    public void BuyImbueLevel(int id)
    {
        PayImbue(id, GetImbueUpPrice(id), GetImbueLevel(id) + 1);
    }

    /// <summary>
    /// 花费一键附魔满级
    /// </summary>
    public void OneKeyImbue(int id)
    {
        // One payment jumps straight to level 5, whatever the current level.
        PayImbue(id, GetOneKeyImbuePrice(id), ImbueMaxLevel);
    }

    /// <summary>
    /// 已获得且未满级时付 priceId，付成功后附魔等级升到 level
    /// </summary>
    private void PayImbue(int id, int priceId, int level)
    {
        // An unowned or fully imbued weapon returns without charging.
        if (ItemManager.instance.GetItem(id).Count <= 0 || IsImbueMax(id))
        {
            return;
        }
        // The level is written only in the success callback, then saved at once and announced with
        // EquipImbueUpEvent.
        PayTools.Pay(PayTools.GetPrice(priceId), result =>
        {
            if (result)
            {
                PlayerPrefs.SetInt("EquipImbueLevel_" + id, level);
                PlayerPrefs.Save();
                GameEventDispatcher.dispatcherEvent(this, new EquipImbueUpEvent(id));
            }
        });
    }
    #endregion
}
