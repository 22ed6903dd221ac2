/*
 * Works out the badge counts for the deck, shop and menu buttons and broadcasts update events so
 * the buttons can refresh. The menu count is the sum of the deck and shop counts, so every refresh
 * path sends MENU_CNT_UPDATE together with the specific event. The subscriptions to creature
 * training and items leaving the new state are made in the private constructor, so they exist only
 * after Get has been called once.
 */
using engine.events;
using engine.unity;
using UnityEngine;

public class UserBtnNotifController
{
    private UserBtnNotifController()
    {
        UserPixelmonController.Subscribe(UserPixelmonController.EventType.TRAINING_SUCCESS, OnTrainingSuccess);
        UserArtikulController.Subscribe(UserArtikulController.EventType.ARTIKUL_NOT_NEW, OnArtikulNotNew);
    }

    public int DeckBtnCnt()
    {
        int cnt = 0;
        cnt += UserPixelmonController.Get.GetUpgradablePixelmonsCnt();
        cnt += UserPixelmonController.Get.GetNewPixelmonsCnt();
        return cnt;
    }

    public int ShopBtnCnt()
    {
        // Once the user has seen the current shop version, the shop badge shows nothing until that
        // version changes.
        if (UserController.Get.CurrentUser.settings.shopSeenVersion == SettingsController.Get.ShopVersion)
        {
            return 0;
        }

        return ShopController.Get.GetNewShopDataCnt();
    }

    public int MenuBtnCnt()
    {
        int cnt = DeckBtnCnt();
        cnt += ShopBtnCnt();
        return cnt;
    }

    public void ResetShopBtnCnt()
    {
        // Storing the current version makes ShopBtnCnt return 0 from now on, and both affected
        // badges are told to refresh.
        UserController.Get.SetShopSeenDeployVersion(SettingsController.Get.ShopVersion);

        Dispatch(EventType.SHOP_CNT_UPDATE, null);
        Dispatch(EventType.MENU_CNT_UPDATE, null);
    }

    #region base
    public class EventData {}
    private static UserBtnNotifController _instance = null;
    private static readonly BaseEvent<EventData> Dispatcher = new BaseEvent<EventData>();
    public enum EventType
    {
        MENU_CNT_UPDATE,
        SHOP_CNT_UPDATE,
        DECK_CNT_UPDATE
    }
    public static UserBtnNotifController Get
    {
        get
        {
            return _instance ?? (_instance = new UserBtnNotifController());
        }
    }
    public static void Dispatch<EventType>(EventType evnt, EventData arg = null) 
        { Dispatcher.Dispatch(arg, evnt); }
    public static void Subscribe<EventType>(EventType eventType, System.Action<EventData> action)
    {
        if (Dispatcher.Contains(action, eventType)) { return; }
        Dispatcher.Subscribe(action, eventType);
    }
    public static void Unsubscribe<EventType>(EventType eventType, System.Action<EventData> action)
    {
        if (!Dispatcher.Contains(action, eventType)) { return; }
        Dispatcher.Unsubscribe(action, eventType);
    }
    #endregion

    /// <summary>
    /// Only creatures count toward the deck and menu badges, so other items leaving the new state
    /// cause no refresh.
    /// </summary>
    public void OnArtikulNotNew(UserArtikulController.EventData eventData)
    {
        var artikul = ArtikulController.Get.GetArtikul (eventData.artikulId);
        if (artikul.artikulType == ArtikulType.PIXELMON)
        {
            Dispatch(EventType.DECK_CNT_UPDATE, null);
            Dispatch(EventType.MENU_CNT_UPDATE, null);
        }
    }

    /// <summary>
    /// Training can change how many creatures can be upgraded, so the deck and menu badges are
    /// refreshed.
    /// </summary>
    public void OnTrainingSuccess(UserPixelmonController.EventData eventData)
    {
        Dispatch(EventType.DECK_CNT_UPDATE, null);
        Dispatch(EventType.MENU_CNT_UPDATE, null);
    }
}
