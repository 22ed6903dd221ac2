/*
 * Forwards game events to the PiStat statistics service. Init starts a session tagged with the
 * stored server user id. OnEvent turns shop purchases, completed in-app payments, trainer fights
 * and completed ads into PiStat payment or event calls. A one-second global tick drives a ping
 * every PING_INTERVAL ticks, and resuming from pause starts a new session. The class also acts as
 * the IPistat object passed in at init.
 */
using System.Collections.Specialized;
using engine.events;
using engine.helpers;
using engine.integrations;
using PiStat;

public sealed class PistatIntegration : IIntegration, IPistat
{
    private const string PISTAT_URL = "https://stats.example/";
    private const string APP_KEY = "YOUR_PISTAT_APP_KEY";
    private const string SECRET_KEY = "YOUR_PISTAT_SECRET_KEY";

    private const string EventBuyItem = "buy_item";
    private const string EventShowAds = "show_ad";

    /// <summary>
    /// Counts one-second ticks since the last ping; with PING_INTERVAL at 180, a ping is sent about
    /// every 180 seconds.
    /// </summary>
    private int _pingTimer = 0;
    private const int PING_INTERVAL = 180;

    private System.Collections.Generic.HashSet<IntegrationEventType> _listEventProcessing =
        new System.Collections.Generic.HashSet<IntegrationEventType>() {IntegrationEventType.BUY_SHOP_ITEM, IntegrationEventType.PURCHASE_INAPP_COMPLETE, IntegrationEventType.SHOW_AD_COMPLETE, IntegrationEventType.TRAINER_FIGHT};

    public override System.Collections.Generic.HashSet<IntegrationEventType> ProcessingEvents()
    {
        return _listEventProcessing;
    }

    public override bool Init()
    {
        // Falls back to 0 when no server user id is stored, in which case the session is tagged
        // "0".
        var uid = SharedSettings.Get.GetValue<int>("serverUserId", 0);
        Pistat.instance.InitWithKeys(PISTAT_URL, APP_KEY, SECRET_KEY, this, uid.ToString());
        Pistat.instance.SessionStart();
        
        DependSceneEvent<MainUpdateOneSecond>.GlobalSubscribe(Update, false);
        return true;
    }

    private void Update()
    {
        _pingTimer++;
        if (_pingTimer >= PING_INTERVAL)
        {
            Pistat.instance.Ping();
            _pingTimer = 0;
        }
    }

    public override void OnApplicationPause(bool isPause)
    {
        // Only resuming starts a session; pausing sends nothing.
        if (!isPause)
        {
            Pistat.instance.SessionStart();
        }
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool RequestToken()
    {
        return false;
    }


    public override void OnEvent(IntegrationEvent evnt)
    {
        switch (evnt.TypeEvent)
        {
            case IntegrationEventType.BUY_SHOP_ITEM:
                SendBuyItemEvent(evnt as IntegrationEventBuyShopItem);

                break;
            case IntegrationEventType.PURCHASE_INAPP_COMPLETE:
                var pid = (evnt as IntegrationEventPurchaseInappComplete).ProductId;
                // ActualPrice is parsed with double.Parse under the current culture, so a price
                // string that does not parse throws FormatException out of OnEvent.
                var price = double.Parse((evnt as IntegrationEventPurchaseInappComplete).ActualPrice);
                var priceCurrency = double.Parse((evnt as IntegrationEventPurchaseInappComplete).ActualPrice);
                var codeCurrency = (evnt as IntegrationEventPurchaseInappComplete).CurrencyCode;

                // The payment is sent with the third argument fixed at 1 and the currency code
                // from the store product.
                Pistat.instance.Payment(pid, price, 1,
                    codeCurrency);

                break;
            case IntegrationEventType.TRAINER_FIGHT:
            {
                bool isWin = (evnt as IntegrationTrainerFightEvent).isWin;
                
                // The fight result is reduced to the label "win" or "lost" under the event name
                // "trainer_fight".
                Pistat.instance.Event("trainer_fight", isWin ? "win" : "lost");

                break;
            }
            case IntegrationEventType.SHOW_AD_COMPLETE:
            {
                Pistat.instance.Event(EventShowAds, (evnt as IntegrationEventShowAdComplete).AdType);
                break;
            }
        }
    }

    public void ProcessCommand(string command, StringDictionary param)
    {
    }


    /// <summary>
    /// Reads the item from the shared IntegrationEventBuyShopItem.Get instance and maps it to a
    /// stat code through ShopController. Its count and cost are attached as string parameters.
    /// </summary>
    private void SendBuyItemEvent(IntegrationEventBuyShopItem evnt)
    {
        var item = IntegrationEventBuyShopItem.Get.shopData;

        var itemCode = ShopController.Get.GetItemStatCode(item);
        var stats = new StringDictionary();
        stats["count"] = item.count.ToString();
        stats["price"] = item.cost.ToString();

        Pistat.instance.Event(EventBuyItem, itemCode, stats);
    }
}
