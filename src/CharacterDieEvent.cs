/// <summary>
/// Carries no data; the tag alone tells CharacterControl that the player died.
/// </summary>
public class CharacterDieEvent : GameEvent
{
    public const string Evt_Tag = "CharacterDieEvent";

    public CharacterDieEvent()
        : base(Evt_Tag)
    {
    }
}
