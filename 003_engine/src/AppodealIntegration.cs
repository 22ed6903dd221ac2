using System;
using System.Collections.Generic;
using engine.events;
using engine.integrations;

/// <summary>
/// Ads. A house banner due at its interval shows in the banner window; otherwise the ad network
/// shows an ad. The network is not rebuilt: its ad is shown and closed on the next frame. A watched
/// ad grants the reward of its place (BannerController) and reports SHOW_AD_COMPLETE.
/// </summary>
public sealed class AppodealIntegration : IIntegration
{
    #region EventSystem
    public class EventData
    {
        public IntegrationEventAdPlace adPlace;
    }
    public enum EventType
    {
        TRY_SHOW_ADV
    }
    private static readonly BaseEvent<EventData> Dispatcher = new BaseEvent<EventData>();
    public static void Dispatch<EventType>(EventType evnt, EventData arg = null)
    {
        Dispatcher.Dispatch(arg, evnt);
    }
    public static void Subscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }
    public static void Unsubscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }
    #endregion

    #region Fields
    private readonly HashSet<IntegrationEventType> _listEventProcessing =
        new HashSet<IntegrationEventType>() { IntegrationEventType.SHOW_AD };

    private bool _isAdShowing;
    private IntegrationEventAdPlace _adPlace;
    #endregion

    #region IIntegration
    public override bool Init()
    {
        return true;
    }

    public override HashSet<IntegrationEventType> ProcessingEvents()
    {
        return _listEventProcessing;
    }

    /// <summary>
    /// An ad asked for while one is showing is dropped.
    /// </summary>
    public override void OnEvent(IntegrationEvent evnt)
    {
        if (evnt.TypeEvent != IntegrationEventType.SHOW_AD || _isAdShowing)
            return;

        _adPlace = (evnt as IntegrationEventShowAd).AdPlace;
        Dispatch(EventType.TRY_SHOW_ADV, new EventData { adPlace = _adPlace });

        BannerController.Get.IncInterval();
        bool isBanner = BannerController.Get.HasBannerToShow().Count > 0;
        // Keeps the place for the reward; shows the banner when one is due.
        BannerController.Get.ShowAd(_adPlace);
        if (isBanner)
            return;

        _isAdShowing = true;
        MainUpdate.GlobalSubscribe(OnAdClosed, false);
    }
    #endregion

    #region Ad network
    private void OnAdClosed()
    {
        MainUpdate.GlobalUnsubscribe(OnAdClosed);
        _isAdShowing = false;

        BannerController.Get.OnAdShowComplete();

        IntegrationEventShowAdComplete.Get.AdType = _adPlace.ToString();
        SendCallback(IntegrationEventShowAdComplete.Get);
        IntegrationsManager.Get.SendEvent(IntegrationEventShowAdComplete.Get);
    }
    #endregion
}
