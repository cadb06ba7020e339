/*
 * Lazily created singleton that loads ArmorConfig once in its constructor, finds a config by id,
 * and instantiates armor models from Resources by level and index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 铠甲（机甲）管理：读 "ArmorConfig"（购买价格），按等级给铠甲模型
/// </summary>
public class UIArmorManager
{
    private static UIArmorManager _instance;
    public static UIArmorManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIArmorManager();
            }
            return _instance;
        }
    }

    private List<ArmorConfig> configs = new List<ArmorConfig>();

    private UIArmorManager()
    {
        FileUtil.loadConfig("ArmorConfig", ref configs, null, false);
    }

    public ArmorConfig GetArmorConfig(int id)
    {
        // Returns null when no config has this id.
        return configs.Find(c => c.id == id);
    }

    /// <summary>
    /// level 级铠甲的第 index 个模型（没有美术资源时是空白占位），未放入场景层级
    /// </summary>
    public GameObject GetLevelModel(int level, int index)
    {
        // The path is Armors/Armor<level>_<index>; for example, level 2 index 1 loads
        // Armors/Armor2_1.
        return Object.Instantiate(Resources.Load("Armors/Armor" + level + "_" + index) as GameObject);
    }
}
