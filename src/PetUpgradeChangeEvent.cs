/// <summary>
/// 宠物进化了
/// </summary>
public class PetUpgradeChangeEvent : GameEvent
{
    /// <summary>
    /// Listeners match on this tag; petId names the pet that evolved.
    /// </summary>
    public const string Evt_Tag = "PetUpgradeChangeEventTag";
    public int petId;

    public PetUpgradeChangeEvent(int petId) : base(Evt_Tag)
    {
        this.petId = petId;
    }
}
