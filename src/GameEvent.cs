/// <summary>
/// 事件基类：type 是监听时用的事件名（各事件类的 Evt_Tag）
/// </summary>
public class GameEvent
{
    /// <summary>
    /// Must match the Evt_Tag used with addListener, or the dispatch reaches no one.
    /// </summary>
    public string type;

    public GameEvent(string type)
    {
        this.type = type;
    }
}
