/// <summary>
/// 玩家拾取道具（磁铁、飞行器、宠物、技能道具），SkillControl 处理
/// </summary>
public class CharacterGetPropEvent : GameEvent
{
    /// <summary>
    /// The tag comes from GameEventType's constant rather than a literal string.
    /// </summary>
    public const string Evt_Tag = GameEventType.CHARACTER_GET_PROP_EVT;

    /// <summary>
    /// propType decides how the duration value below is read.
    /// </summary>
    public PropSpawnType propType;
    /// <summary>
    /// 持续时间（宠物道具时为宠物id+1）
    /// </summary>
    public float duration;

    public CharacterGetPropEvent(PropSpawnType propType, float duration)
        : base(Evt_Tag)
    {
        this.propType = propType;
        this.duration = duration;
    }
}
