/// <summary>
/// Bundles the settings for one egg opening: egg type, a forced item or -1, a count, whether it is
/// free, and a reason. The constructor just copies each argument.
/// </summary>
public class OpenEggParam
{
    public enum OpenEggReason
    {
        NORMAL,
    }

    /// <summary>
    /// 蛋的类型（0 普通、1 高级，-1 未指定）
    /// </summary>
    public int eggType;
    /// <summary>
    /// 必出的物品，-1 为不指定
    /// </summary>
    public int itemId;
    public int count;
    public bool isFree;
    public OpenEggReason reason;

    public OpenEggParam(int eggType, int itemId, int count, bool isFree, OpenEggReason reason)
    {
        this.eggType = eggType;
        this.itemId = itemId;
        this.count = count;
        this.isFree = isFree;
        this.reason = reason;
    }
}
