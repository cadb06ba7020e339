/// <summary>
/// 物品等级变化（ItemManager.SetLevel）
/// </summary>
public class ItemUpgradeEvent : GameEvent
{
    public const string Evt_Tag = "ItemUpgradeEvent";

    public ItemID itemId;
    /// <summary>
    /// The level just set by ItemManager.SetLevel; ids outside ItemID keep their number after the
    /// cast.
    /// </summary>
    public int level;

    public ItemUpgradeEvent(int itemId, int level)
        : base(Evt_Tag)
    {
        this.itemId = (ItemID)itemId;
        this.level = level;
    }
}
