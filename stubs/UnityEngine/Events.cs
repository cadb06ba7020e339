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
    // In Unity the EventSystem calls a drag handler's OnBeginDrag/OnDrag/OnEndDrag; the stand-in has no drag input,
    // so nothing calls them through these.
    public interface IBeginDragHandler
    {
    }

    public interface IDragHandler
    {
    }

    public interface IEndDragHandler
    {
    }

    /// <summary>
    /// A pointer event: the pointer's screen position in pixels.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
