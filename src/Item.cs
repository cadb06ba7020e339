/// <summary>
/// 物品：配置（id、名字、类别、图标、价格 id）加上玩家的数量和等级
/// </summary>
public class Item
{
    public int itemId;
    public string name = "";
    /// <summary>
    /// 类别：currency、role、pet、device、equip、armor、gift ...
    /// </summary>
    public string tag = "";
    public string spriteName = "";
    /// <summary>
    /// 价格 id（PayTools.GetPrice）
    /// </summary>
    public int price = -1;
    public int Count;
    /// <summary>
    /// Starts at 1; saved levels override this in ItemManager.
    /// </summary>
    public int Level = 1;

    /// <summary>
    /// 同一物品，指定数量
    /// </summary>
    public Item Clone(int count)
    {
        // MemberwiseClone copies every field, so the copy differs only in Count.
        Item item = (Item)MemberwiseClone();
        item.Count = count;
        return item;
    }
}
