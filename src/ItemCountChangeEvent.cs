/// <summary>
/// 物品数量变化（ItemManager.AddItem / UseItem）
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public const string Evt_Tag = "ItemCountChangeEvent";

    public ItemID itemId;
    /// <summary>
    /// Holds the item's new total after the change, not the amount added or used.
    /// </summary>
    public int count;

    public ItemCountChangeEvent(int itemId, int count)
        : base(Evt_Tag)
    {
        // Ids outside ItemID keep their number after this cast.
        this.itemId = (ItemID)itemId;
        this.count = count;
    }
}
