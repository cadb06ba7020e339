/// <summary>
/// 一件武器的配置（Resources/EquipConfig.json 的一项）：价格都是计费点 id
/// </summary>
public class EquipConfig
{
    /// <summary>
    /// Also the item id in ItemManager, which holds the level and owned count.
    /// </summary>
    public int id;
    /// <summary>
    /// 武器所属角色
    /// </summary>
    public int targetRoleId;
    /// <summary>
    /// 购买武器的计费点
    /// </summary>
    public int payConfigId;
    /// <summary>
    /// 品质图标
    /// </summary>
    public string QualityImg;
    public string m_EquipDescriptipn;
    /// <summary>
    /// These two are copied into EquipSkill when EquipAttribute is built.
    /// </summary>
    public string skillName;
    public string skillSpriteName;
    /// <summary>
    /// 技能冷却（秒），按当前阶段的星数 0..5
    /// </summary>
    public float[] skillCDs;
    /// <summary>
    /// 升一级的计费点，按进化阶段
    /// </summary>
    public int[] upgradePriceIds;
    /// <summary>
    /// 进化的计费点，按进化阶段
    /// </summary>
    public int[] evoPriceIds;
    /// <summary>
    /// 一键进化的计费点，按进化阶段
    /// </summary>
    public int[] oneKeyEvoPriceIds;
    /// <summary>
    /// 附魔一级的计费点
    /// </summary>
    public int imbuePriceId;
    /// <summary>
    /// 一键附魔满级的计费点
    /// </summary>
    public int oneKeyImbuePriceId;
    /// <summary>
    /// 附魔加成伤害，按附魔等级 0..满级
    /// </summary>
    public float[] buffDamages;
}
