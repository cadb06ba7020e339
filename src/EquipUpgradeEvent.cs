/// <summary>
/// 武器升级 / 进化事件
/// </summary>
public class EquipUpgradeEvent : GameEvent
{
    /// <summary>
    /// Listeners register with this tag through GameEventDispatcher.addListener.
    /// </summary>
    public const string Evt_Tag = "EquipUpgradeEvent";
    public int equipId;

    public EquipUpgradeEvent(int _equipId) : base(Evt_Tag)
    {
        equipId = _equipId;
    }
}

/// <summary>
/// 武器附魔升级事件
/// </summary>
public class EquipImbueUpEvent : GameEvent
{
    /// <summary>
    /// A separate tag, so imbue changes do not reach upgrade listeners.
    /// </summary>
    public const string Evt_Tag = "EquipImbueUpEvent";
    public int equipId;

    public EquipImbueUpEvent(int _equipId) : base(Evt_Tag)
    {
        equipId = _equipId;
    }
}
