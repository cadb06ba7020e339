/*
 * Game event tagged "UISliderEvent" that carries one direction flag, isRight.
 */
using UnityEngine;

public class UISliderEvent : GameEvent
{
    public const string EvtTag = "UISliderEvent";
    public bool isRight;

    public UISliderEvent( bool _isRight) : base(EvtTag)
    {
        isRight = _isRight;
    }
}
