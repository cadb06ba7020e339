/// <summary>
/// 玩家死亡
/// </summary>
public class CharacterDieEvent : GameEvent
{
    public const string Evt_Tag = "CharacterDieEvent";

    public CharacterDieEvent()
        : base(Evt_Tag)
    {
    }
}
