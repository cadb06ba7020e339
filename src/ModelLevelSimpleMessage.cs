/// <summary>
/// 关卡地图上一个关卡的信息
/// </summary>
public class ModelLevelSimpleMessage
{
    public ModelLevelMessage Full_Message;
    /// <summary>
    /// This is true when the id is at or below lastLevelIndex.
    /// </summary>
    public bool isOpen;
}
