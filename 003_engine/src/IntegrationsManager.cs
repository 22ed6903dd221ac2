/*
 * Routes events between the game and its integrations. Init creates the payment, stat and ad
 * integrations and keeps only those whose own Init returns true. SendEvent hands an event to each
 * kept integration whose ProcessingEvents lists its kind. Integrations report back through
 * DispatchCallback to the listeners registered for that kind, and application pause is forwarded
 * to all kept integrations.
 */
using System;
using System.Collections.Generic;
using engine.events;
using engine.integrations;

/// <summary>
/// Holds the integrations: each event sent goes to those that list its type, and what they report
/// goes to the listeners of that type.
/// </summary>
public sealed class IntegrationsManager
{
    #region Singletone
    private IntegrationsManager() { }
    private static IntegrationsManager _instance = null;
    public static IntegrationsManager Get
    {
        get { return _instance ?? (_instance = new IntegrationsManager()); }
    }
    #endregion

    #region Fields
    private readonly List<IIntegration> _integrations = new List<IIntegration>();
    private readonly Dictionary<IntegrationEventType, Action<IIntegration, IntegrationEvent>> _listeners =
        new Dictionary<IntegrationEventType, Action<IIntegration, IntegrationEvent>>();
    #endregion

    #region Public methods
    /// <summary>
    /// Starts the integrations; one whose Init fails gets no events.
    /// </summary>
    public void Init()
    {
        // Any started integration makes a repeat call return early; if all three failed, a later
        // call creates and tries them again.
        if (_integrations.Count > 0)
            return;

        Add(new PaymentsIntegration());
        Add(new PistatIntegration());
        Add(new AppodealIntegration());
        ApplicationPauseUnityEvent.GlobalSubscribe(OnApplicationPause, false);
    }

    public void Add(IIntegration integration)
    {
        if (integration.Init())
            _integrations.Add(integration);
    }

    public void SendEvent(IntegrationEvent evnt)
    {
        // ToArray iterates over a copy, so an integration added during OnEvent does not break the
        // loop.
        foreach (var integration in _integrations.ToArray())
        {
            if (integration.ProcessingEvents().Contains(evnt.TypeEvent))
                integration.OnEvent(evnt);
        }
    }

    public void AddListener(IntegrationEventType type, Action<IIntegration, IntegrationEvent> listener)
    {
        Action<IIntegration, IntegrationEvent> listeners;
        _listeners.TryGetValue(type, out listeners);
        // Removing the listener before adding it means a listener registered twice is still called
        // once. For a new kind TryGetValue yields null, and null minus then plus the listener
        // leaves the listener alone.
        _listeners[type] = listeners - listener + listener;
    }

    public void RemoveListener(IntegrationEventType type, Action<IIntegration, IntegrationEvent> listener)
    {
        Action<IIntegration, IntegrationEvent> listeners;
        if (_listeners.TryGetValue(type, out listeners))
            _listeners[type] = listeners - listener;
    }
    #endregion

    #region Internal methods
    /// <summary>
    /// Internal, so integrations in this assembly call it to report results to the listeners
    /// registered for the event's kind.
    /// </summary>
    internal void DispatchCallback(IIntegration integration, IntegrationEvent evnt)
    {
        Action<IIntegration, IntegrationEvent> listeners;
        if (_listeners.TryGetValue(evnt.TypeEvent, out listeners) && listeners != null)
            listeners(integration, evnt);
    }
    #endregion

    #region Private methods
    private void OnApplicationPause(bool isPause)
    {
        foreach (var integration in _integrations)
            integration.OnApplicationPause(isPause);
    }
    #endregion
}
