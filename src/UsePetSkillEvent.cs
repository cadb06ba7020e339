/// <summary>
/// 使用宠物技能，SkillControl 处理
/// </summary>
public class UsePetSkillEvent : GameEvent
{
    public const string Evt_Tag = GameEventType.USE_PET_SKILL_EVT;

    public SkillType skillType;
    public float duration;

    /// <summary>
    /// Tags the event with USE_PET_SKILL_EVT through the base constructor, so listeners registered
    /// on Evt_Tag receive the skill and its duration.
    /// </summary>
    public UsePetSkillEvent(SkillType skillType, float duration)
        : base(Evt_Tag)
    {
        this.skillType = skillType;
        this.duration = duration;
    }
}
