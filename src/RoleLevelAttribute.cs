/// <summary>
/// 角色某一等级的属性：血量和各项加成（比例，道具时间为秒）
/// </summary>
public class RoleLevelAttribute
{
    /// <summary>
    /// getRoleLevelAttr indexes the list by position, not by this field, so list order must match
    /// levels.
    /// </summary>
    public int level;
    public int blood;
    /// <summary>
    /// 单局金币加成
    /// </summary>
    public float coinAdd;
    public float scoreAdd;
    /// <summary>
    /// 道具（护盾、磁铁）持续时间加成
    /// </summary>
    public float propTimeAdd;
    /// <summary>
    /// 道具掉落加成
    /// </summary>
    public float itemDropAdd;
}
