/*
 * Lets tutorial code learn when a marked UI object starts and when it is clicked. Each instance
 * sends READY from Start and CLICK from OnClick through one static dispatcher shared by every
 * instance. The args carry the sending GameObject so that a listener can tell which element fired.
 */
using System;
using engine.events;
using UnityEngine;

/// <summary>
/// Marks a UI element the tutorial points at: it reports when it is ready on screen and when it is
/// tapped.
/// </summary>
public class TutorialUIComponent : MonoBehaviour
{
    #region EventSystem
    public class EventArgs
    {
        public GameObject uiComponent;
    }
    public enum EventType
    {
        CLICK,
        READY
    }
    private static readonly BaseEvent<EventArgs> Dispatcher = new BaseEvent<EventArgs>();
    public static void Subscribe(EventType eventType, Action<EventArgs> action)
    {
        // Subscribing the same delegate twice to one event type is ignored, so it runs once per
        // dispatch.
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }
    public static void Unsubscribe(EventType eventType, Action<EventArgs> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }
    private static void Dispatch(EventType eventType, EventArgs args)
    {
        Dispatcher.Dispatch(args, eventType);
    }
    #endregion

    #region Unity
    private void Start()
    {
        Dispatch(EventType.READY, new EventArgs { uiComponent = gameObject });
    }

    private void OnClick()
    {
        Dispatch(EventType.CLICK, new EventArgs { uiComponent = gameObject });
    }
    #endregion
}
