// Part of the stand-in for the Unity engine: UnityEvent (UnityEngine.Events) and the UI event types (UnityEngine.EventSystems).
using System;

namespace UnityEngine.Events
{
    /// <summary>
    /// An event whose listeners are set in the editor; serializable, so a component's event field is never null.
    /// The stand-in keeps no listeners (the game adds none), so Invoke calls nothing.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        public void Invoke()
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    /// <summary>
    /// A pointer event: the pointer's screen position in pixels.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
