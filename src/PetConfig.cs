/// <summary>
/// 一只宠物的配置（Resources/PetConfig.json 的一项）：价格都是计费点 id
/// </summary>
public class PetConfig
{
    /// <summary>
    /// Item id of the pet, and the key of its PetAttribute in PetManager.
    /// </summary>
    public int id;
    /// <summary>
    /// 购买宠物的计费点
    /// </summary>
    public int payConfigId;
    /// <summary>
    /// 一键进化的计费点，按当前进化阶段 1..2
    /// </summary>
    public int[] oneKeyEvoPriceIds;
    public PetBuff buff;
    public PetSkill[] skills;
}
