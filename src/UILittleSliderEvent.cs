/*
 * Game event tagged "UILittleSliderEvent" that carries a slider length to its listeners.
 */
using UnityEngine;

public class UILittleSliderEvent : GameEvent
{
    public const string EvtTag = "UILittleSliderEvent";
    public float sliderLength;

    public UILittleSliderEvent( float _length) : base(EvtTag)
    {
        sliderLength = _length;
    }
}
