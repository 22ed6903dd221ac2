using System;
using System.Collections.Generic;
using engine.events;

public enum NotifyType
{
    COMMON,
    LURE_START
}

/// <summary>
/// An in-game notification: its kind and text.
/// </summary>
public class NotifyData
{
    public NotifyType type;
    public string text;
}

/// <summary>
/// The in-game notifications (toasts), shown one at a time in the order pushed. The map's Notifies
/// panel shows them.
/// </summary>
public class NotifyController
{
    #region Singletone
    private NotifyController() { }
    private static NotifyController _instance = null;
    public static NotifyController Get
    {
        get
        {
            return _instance ?? (_instance = new NotifyController());
        }
    }
    #endregion

    #region EventSystem
    public enum EventType
    {
        NOTIFY_ADDED
    }
    private static readonly BaseEvent<NotifyData> Dispatcher = new BaseEvent<NotifyData>();
    public static void Dispatch(EventType evnt, NotifyData arg = null)
    {
        Dispatcher.Dispatch(arg, evnt);
    }
    public static void Subscribe(EventType eventType, Action<NotifyData> action)
    {
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }
    public static void Unsubscribe(EventType eventType, Action<NotifyData> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }
    #endregion

    private readonly Queue<NotifyData> _queue = new Queue<NotifyData>();

    public void Push(NotifyData data)
    {
        _queue.Enqueue(data);
        Dispatch(EventType.NOTIFY_ADDED, data);
    }

    /// <summary>
    /// The next notification to show, or null.
    /// </summary>
    public NotifyData Next()
    {
        return _queue.Count > 0 ? _queue.Dequeue() : null;
    }
}
