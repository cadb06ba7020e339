/*
 * Wraps one weapon config and derives every progression value from the weapon item's current level
 * in ItemManager, so nothing is cached beyond the config and skill. Paid actions check the level
 * first, then call PayTools.UpgradeMaxLevel with a target level and a price id picked by the
 * current stage. Each success dispatches an EquipUpgradeEvent.
 */
using UnityEngine;

/// <summary>
/// 一件武器的属性：配置、技能、进化阶段、升级 / 进化 / 一键进化。
/// 进度就是武器物品的等级：每个进化阶段 5 级（B 1-5、A 6-10、S 11-15），阶段满 5 级后进化（再升一级进入下一阶段）。
/// </summary>
public class EquipAttribute
{
    public const int LevelsPerEvo = 5;
    public const int MaxEvoLevel = 3;

    public EquipConfig m_Config;
    public EquipSkill m_Skill;

    public EquipAttribute(EquipConfig config)
    {
        m_Config = config;
        m_Skill = new EquipSkill { m_Name = config.skillName, skillSpriteName = config.skillSpriteName };
    }

    private Item item
    {
        get { return ItemManager.instance.GetItem(m_Config.id); }
    }

    /// <summary>
    /// 进化阶段：1 B，2 A，3 S
    /// </summary>
    public int m_EvoLevel
    {
        // Example: level 7 gives 6/5+1 = 2. Level 0 gives -1/5+1 = 1, because integer division
        // truncates toward zero, and the clamp keeps the result within 1..3.
        get { return Mathf.Clamp((item.Level - 1) / LevelsPerEvo + 1, 1, MaxEvoLevel); }
    }

    public int GetMaxEvoLevel()
    {
        return MaxEvoLevel;
    }

    public int GetMaxLevel()
    {
        return MaxEvoLevel * LevelsPerEvo;
    }

    /// <summary>
    /// 从 evoLevel 阶段进化后到达的等级（最高阶段为满级）
    /// </summary>
    public int GetEvoTargetLevel(int evoLevel)
    {
        // Example: stage 1 targets level 6, stage 2 targets 11, and stage 3 is capped at the
        // maximum, 15.
        return Mathf.Min(evoLevel * LevelsPerEvo + 1, GetMaxLevel());
    }

    /// <summary>
    /// 本阶段已满 5 级、还能进化
    /// </summary>
    public bool IsEvolvable()
    {
        int level = item.Level;
        // True at levels 5 and 10 for an owned weapon; level 15 is excluded because it is the
        // maximum.
        return item.Count > 0 && level > 0 && level % LevelsPerEvo == 0 && level < GetMaxLevel();
    }

    public bool IsMaxLevel()
    {
        return item.Level >= GetMaxLevel();
    }

    /// <summary>
    /// 升一级的计费点
    /// </summary>
    public int GetEquipUpgradeItem()
    {
        // Indexed by stage, so the array needs one entry per stage.
        return m_Config.upgradePriceIds[m_EvoLevel - 1];
    }

    public int GetEvoPriceId()
    {
        // The Min keeps the index inside a shorter array by reusing its last entry.
        return m_Config.evoPriceIds[Mathf.Min(m_EvoLevel, m_Config.evoPriceIds.Length) - 1];
    }

    public int GetOneKeyEvoPrice()
    {
        return m_Config.oneKeyEvoPriceIds[Mathf.Min(m_EvoLevel, m_Config.oneKeyEvoPriceIds.Length) - 1];
    }

    /// <summary>
    /// 技能冷却：star 为本阶段星数，-1 为满级
    /// </summary>
    public float GetSkillCD(int star)
    {
        float[] cds = m_Config.skillCDs;
        // Any star outside the array, including -1, returns the last cooldown.
        return (star < 0 || star >= cds.Length) ? cds[cds.Length - 1] : cds[star];
    }

    /// <summary>
    /// 花费升一级
    /// </summary>
    public void OnBuyUpgradeCount()
    {
        // Blocked at a stage boundary, so the next level there goes through AddEvoLevel and its
        // evolve price.
        if (item.Count <= 0 || IsMaxLevel() || IsEvolvable())
        {
            return;
        }
        EquipManagerV2.instance.equipInf.SetShowSpecialUserBuyItem(m_Config.id, PayReason.equip_upgrade);
        PayTools.UpgradeMaxLevel(m_Config.id, item.Level + 1, GetEquipUpgradeItem(), PayPos.武器大师, OnUpgradeResult);
    }

    /// <summary>
    /// 花费进化一个阶段
    /// </summary>
    public void AddEvoLevel(PayPos pos)
    {
        if (!IsEvolvable())
        {
            return;
        }
        PayTools.UpgradeMaxLevel(m_Config.id, item.Level + 1, GetEvoPriceId(), pos, OnUpgradeResult);
    }

    /// <summary>
    /// 一键进化：升满本阶段并进化到下一阶段
    /// </summary>
    public void OneKeyUpgradeEquip(PayPos pos)
    {
        if (item.Count <= 0 || m_EvoLevel >= MaxEvoLevel)
        {
            return;
        }
        // Example: at level 3, which is stage 1, one payment jumps straight to level 6.
        PayTools.UpgradeMaxLevel(m_Config.id, GetEvoTargetLevel(m_EvoLevel), GetOneKeyEvoPrice(), pos, OnUpgradeResult);
    }

    private void OnUpgradeResult(bool result)
    {
        if (result)
        {
            // Fires only on successful payment.
            GameEventDispatcher.dispatcherEvent(this, new EquipUpgradeEvent(m_Config.id));
        }
    }
}
