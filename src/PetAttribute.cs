/*
 * Wraps one PetConfig and reads the pet's progress from its inventory item on every access, so
 * nothing is cached here. The item level, clamped to 1..3, is the stage. OneKeyUpgradePet asks
 * PayTools to raise the item to the next stage at that stage's price, and PetUpgradeChangeEvent
 * goes out only when payment succeeds.
 */
using UnityEngine;

/// <summary>
/// 一只宠物的属性：配置、进化阶段、加成、一键进化。
/// 进度就是宠物物品的等级：等级即进化阶段（1..3，未拥有算 1）。
/// </summary>
public class PetAttribute
{
    public const int MaxEvoLevel = 3;

    public PetConfig m_Config;

    public PetAttribute(PetConfig config)
    {
        m_Config = config;
    }

    private Item item
    {
        get { return ItemManager.instance.GetItem(m_Config.id); }
    }

    public int m_EvoLevel
    {
        get { return Mathf.Clamp(item.Level, 1, MaxEvoLevel); }
    }

    public int GetMaxEvoLevel()
    {
        return MaxEvoLevel;
    }

    /// <summary>
    /// 从 evoLevel 阶段进化后到达的阶段
    /// </summary>
    public int GetEvoTargetLevel(int evoLevel)
    {
        return Mathf.Min(evoLevel + 1, MaxEvoLevel);
    }

    /// <summary>
    /// 进化到下一阶段的计费点
    /// </summary>
    public int GetOneKeyEvoPrice()
    {
        int[] ids = m_Config.oneKeyEvoPriceIds;
        // Stage 1 uses ids[0] and stage 2 uses ids[1]; a stage past the end of the array reuses
        // the last id, and the array needs at least one id.
        return ids[Mathf.Min(m_EvoLevel, ids.Length) - 1];
    }

    /// <summary>
    /// evoLevel 阶段的加成值
    /// </summary>
    public float GetBuffBonus(int evoLevel)
    {
        float[] bonus = m_Config.buff.m_Bonus;
        // Out-of-range stages clamp to the ends, so stage 0 reads bonus[0].
        return bonus[Mathf.Clamp(evoLevel, 1, bonus.Length) - 1];
    }

    /// <summary>
    /// 一键进化到下一阶段；成功后发 PetUpgradeChangeEvent
    /// </summary>
    public void OneKeyUpgradePet(PayPos pos)
    {
        if (item.Count <= 0 || m_EvoLevel >= MaxEvoLevel)
        {
            return;
        }
        PayTools.UpgradeMaxLevel(m_Config.id, GetEvoTargetLevel(m_EvoLevel), GetOneKeyEvoPrice(), pos, OnUpgradeResult);
    }

    private void OnUpgradeResult(bool result)
    {
        if (result)
        {
            GameEventDispatcher.dispatcherEvent(this, new PetUpgradeChangeEvent(m_Config.id));
        }
    }
}
