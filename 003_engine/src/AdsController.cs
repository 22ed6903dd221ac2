using engine.integrations;

/// <summary>
/// Asks for an ad at a place: the integrations show it (AppodealIntegration, with a house banner when
/// one is due), and its close grants the place's reward (BannerController).
/// </summary>
public sealed class AdsController
{
    #region Singletone
    private AdsController() { }
    private static AdsController _instance = null;
    public static AdsController Get
    {
        get { return _instance ?? (_instance = new AdsController()); }
    }
    #endregion

    public void ShowAd(IntegrationEventAdPlace adPlace)
    {
        IntegrationEventShowAd.Get.AdPlace = adPlace;
        IntegrationsManager.Get.SendEvent(IntegrationEventShowAd.Get);
    }
}
