/// <summary>
/// 角色动画事件的种类
/// </summary>
public enum AnimatorEventType
{
    /// <summary>
    /// Use_Skill, Mission_Success and Mission_Failed pass aniId on to AnimatorControl, while
    /// Rise_To_Air ignores it.
    /// </summary>
    Use_Skill,
    Rise_To_Air,
    Mission_Success,
    Mission_Failed
}

/// <summary>
/// 让角色播放一个动画（CharacterControl 收到后交给 AnimatorControl）
/// </summary>
public class AnimatorEvent : GameEvent
{
    /// <summary>
    /// CharacterControl registers its listener under this tag, and the base constructor receives
    /// it.
    /// </summary>
    public const string Evt_Tag = "AnimatorEvent";

    public AnimatorEventType eventType;
    public int aniId;

    public AnimatorEvent(AnimatorEventType eventType, int aniId)
        : base(Evt_Tag)
    {
        this.eventType = eventType;
        this.aniId = aniId;
    }
}
