/// <summary>
/// 一条推送：类型、推送的物品id（或等级）和推送语
/// </summary>
public class PushMessage
{
    public PushType pushType;
    /// <summary>
    /// Read as an item id or as a level, depending on pushType.
    /// </summary>
    public int itemIdOrDegree;
    public string positionDes;
}
