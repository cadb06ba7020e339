/// <summary>
/// 跑酷中的事件名（CharacterGetPropEvent、UsePetSkillEvent 以此为 type）
/// </summary>
public static class GameEventType
{
    /// <summary>
    /// Listeners match on this exact string, so changing the value disconnects them.
    /// </summary>
    public const string CHARACTER_GET_PROP_EVT = "CharacterGetPropEvent";
    public const string USE_PET_SKILL_EVT = "UsePetSkillEvent";
}
