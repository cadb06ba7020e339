using UnityEngine;

/// <summary>
/// 角色战力配置：角色等级的基础战力，加上宠物、武器（按进化阶段）和神光棒（按等级）的战力
/// </summary>
public class FightValueConfig
{
    /// <summary>
    /// 按角色等级 1..满级
    /// </summary>
    public float[] baseValues;
    /// <summary>
    /// 按宠物进化阶段 1..3
    /// </summary>
    public float[] petAdditions;
    /// <summary>
    /// 按武器进化阶段 1..3
    /// </summary>
    public float[] weaponAdditions;
    /// <summary>
    /// 按神光棒等级 1..满级
    /// </summary>
    public float[] deviceAdditions;

    public float GetBaseValue(int level)
    {
        return ValueAt(baseValues, level);
    }

    public float GetPetAddition(int evoLevel)
    {
        return ValueAt(petAdditions, evoLevel);
    }

    public float GetWeaponAddition(int evoLevel)
    {
        return ValueAt(weaponAdditions, evoLevel);
    }

    public float GetDeviceAddition(int level)
    {
        return ValueAt(deviceAdditions, level);
    }

    /// <summary>
    /// 全部满级时的战力
    /// </summary>
    public float GetTotalValue()
    {
        // Uses each array's last entry.
        return ValueAt(baseValues, baseValues.Length) + ValueAt(petAdditions, petAdditions.Length)
            + ValueAt(weaponAdditions, weaponAdditions.Length) + ValueAt(deviceAdditions, deviceAdditions.Length);
    }

    /// <summary>
    /// 第 level 级的值（1 起，超出范围取两端）
    /// </summary>
    private static float ValueAt(float[] values, int level)
    {
        // With three entries, level 0 reads index 0, level 2 reads index 1 and level 7 reads index
        // 2. Every array needs at least one entry, because an empty one throws.
        return values[Mathf.Clamp(level, 1, values.Length) - 1];
    }
}
