/*
 * Static registry that maps event names to multicast delegates. addListener combines a handler in
 * and removeListener subtracts it. dispatcherEvent calls every handler for the name synchronously,
 * passing the sender.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 事件分发：按事件名登记监听，dispatcherEvent 把事件交给该事件名的所有监听
/// </summary>
public static class GameEventDispatcher
{
    private static Dictionary<string, Action<object, GameEvent>> listeners = new Dictionary<string, Action<object, GameEvent>>();

    public static void addListener(string type, Action<object, GameEvent> handler)
    {
        Action<object, GameEvent> current;
        listeners.TryGetValue(type, out current);
        // Combining with a missing entry yields just the handler; a handler added twice runs
        // twice.
        listeners[type] = current + handler;
    }

    public static void removeListener(string type, Action<object, GameEvent> handler)
    {
        Action<object, GameEvent> current;
        if (listeners.TryGetValue(type, out current))
        {
            // Removing the last handler leaves a null entry, which dispatch skips.
            listeners[type] = current - handler;
        }
    }

    public static void dispatcherEvent(object sender, GameEvent evt)
    {
        Action<object, GameEvent> handlers;
        if (listeners.TryGetValue(evt.type, out handlers) && handlers != null)
        {
            handlers(sender, evt);
        }
    }
}
