/*
 * Loads the pet configs once, on first access to the lazy singleton, and keeps one PetAttribute
 * per config id. Ownership and stage live in ItemManager, so every query reads item counts again
 * instead of caching them. The saved PET_ID is only a preference. m_OnBoatPetId checks only that
 * it is configured. GetSelectedPetId also requires it to be owned and otherwise falls back in
 * config order. The list helpers walk petConfigs in file order.
 */
using System.Collections.Generic;

/// <summary>
/// 宠物管理：宠物配置（Resources/PetConfig.json）、属性、技能、加成、选中的宠物。
/// 宠物是物品（id 31 起）：拥有 = 物品数量大于 0，进化阶段 = 物品等级。
/// </summary>
public class PetManager
{
    public const int PetStartId = 31;

    static PetManager _instance;

    public static PetManager SharedPetManager()
    {
        if (_instance == null)
        {
            _instance = new PetManager();
        }
        return _instance;
    }

    private List<PetConfig> petConfigs = new List<PetConfig>();
    private Dictionary<int, PetAttribute> attributes = new Dictionary<int, PetAttribute>();

    private PetManager()
    {
        // The configs must load before the attributes are built. A duplicate id in the file
        // replaces the earlier PetAttribute in the map, while petConfigs keeps both entries.
        FileUtil.loadConfig<List<PetConfig>>("PetConfig", ref petConfigs, null, false);
        foreach (PetConfig cfg in petConfigs)
        {
            attributes[cfg.id] = new PetAttribute(cfg);
        }
    }

    /// <summary>
    /// 船上的宠物（G_DataType.PET_ID：选中的或本局拾取的），没有为 -1
    /// </summary>
    public int m_OnBoatPetId
    {
        get
        {
            int petId = GameDataManager.getVali(G_DataType.PET_ID);
            // Ownership is not checked here, so an unowned but configured id is still returned.
            return attributes.ContainsKey(petId) ? petId : -1;
        }
    }

    public int GetPetCount()
    {
        return petConfigs.Count;
    }

    public PetAttribute GetPetAttribute(int petId)
    {
        PetAttribute attr;
        if (!attributes.TryGetValue(petId, out attr))
        {
            // An unknown id logs an error and returns null.
            UnityEngine.Debug.LogError("can not find pet " + petId);
        }
        return attr;
    }

    public PetBuff GetPetBuff(int petId)
    {
        return GetPetAttribute(petId).m_Config.buff;
    }

    public PetSkill[] GetPetSkills(int petId)
    {
        return GetPetAttribute(petId).m_Config.skills;
    }

    /// <summary>
    /// 选中的宠物：G_DataType.PET_ID 的宠物已拥有时取它，否则取第一只已拥有的，都没有为 -1
    /// </summary>
    public int GetSelectedPetId()
    {
        int petId = GameDataManager.getVali(G_DataType.PET_ID);
        if (attributes.ContainsKey(petId) && IsGot(petId))
        {
            return petId;
        }
        // Falls back to the first owned pet in config order: if 31 is unowned and 32 is owned, it
        // returns 32.
        foreach (PetConfig cfg in petConfigs)
        {
            if (IsGot(cfg.id))
            {
                return cfg.id;
            }
        }
        return -1;
    }

    /// <summary>
    /// 还没拥有的宠物
    /// </summary>
    public List<int> GetLockedIds()
    {
        List<int> ids = new List<int>();
        foreach (PetConfig cfg in petConfigs)
        {
            if (!IsGot(cfg.id))
            {
                ids.Add(cfg.id);
            }
        }
        return ids;
    }

    /// <summary>
    /// 已拥有、还能进化的宠物
    /// </summary>
    public List<int> GetUnMaxPetIds()
    {
        List<int> ids = new List<int>();
        foreach (PetConfig cfg in petConfigs)
        {
            if (IsPetEvolvable(cfg.id))
            {
                ids.Add(cfg.id);
            }
        }
        return ids;
    }

    public bool IsAllPetGot()
    {
        return GetLockedIds().Count == 0;
    }

    /// <summary>
    /// 已拥有的宠物都进化满了
    /// </summary>
    public bool IsAllPetEvoleToMax()
    {
        return GetUnMaxPetIds().Count == 0;
    }

    public bool IsPetEvolvable(int petId)
    {
        PetAttribute attr = GetPetAttribute(petId);
        // Unowned pets are never evolvable, even at stage 1.
        return IsGot(petId) && attr.m_EvoLevel < attr.GetMaxEvoLevel();
    }

    private static bool IsGot(int petId)
    {
        return ItemManager.instance.GetItem(petId).Count > 0;
    }
}
