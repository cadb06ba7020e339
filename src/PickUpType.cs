/// <summary>
/// 拾取物加到 GameDataManager 的值（金币 = G_DataType.COIN）
/// </summary>
public enum PickUpType
{
    /// <summary>
    /// The only kind. Besides GameDataManager, AddPickupData also adds it to the run score outside
    /// the tutorial.
    /// </summary>
    金币
}
