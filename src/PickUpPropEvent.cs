/// <summary>
/// 拾取了一个道具（propId 为 PropSpawnType 的值）
/// </summary>
public class PickUpPropEvent : GameEvent
{
    /// <summary>
    /// Listeners register with this string tag.
    /// </summary>
    public const string Evt_Tag = "PickUpPropEvent";

    public int propId;

    public PickUpPropEvent(int propId)
        : base(Evt_Tag)
    {
        this.propId = propId;
    }
}
