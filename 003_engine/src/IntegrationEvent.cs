/*
 * Defines the events that flow between the game and its integrations. Each event class states its
 * kind through TypeEvent, which is the only value IntegrationsManager routes by, and carries its
 * data in public fields. Because every kind has a single shared instance, a field the sender does
 * not set still holds whatever the previous send wrote.
 */
namespace engine.integrations
{
    /// <summary>
    /// There is one value per event class below; an integration's ProcessingEvents list and the
    /// listener table in IntegrationsManager are both keyed by these values.
    /// </summary>
    public enum IntegrationEventType
    {
        PURCHASE_INAPP,
        PURCHASE_INAPP_COMPLETE,
        PURCHASE_INAPP_FAIL,
        BUY_SHOP_ITEM,
        SHOW_AD,
        SHOW_AD_COMPLETE,
        TRAINER_FIGHT,
        POKEMON_CAUGHT
    }

    /// <summary>
    /// Where in the game an ad is asked for; it decides the reward.
    /// </summary>
    public enum IntegrationEventAdPlace
    {
        ON_START_APP,
        MAP_POINT,
        SHOP,
        BANK,
        COMMON
    }

    /// <summary>
    /// An event for the integrations. Each kind is one reused instance (its static Get), filled
    /// before it is sent.
    /// </summary>
    public abstract class IntegrationEvent
    {
        /// <summary>
        /// Abstract, so every subclass must state its kind; sending and dispatching compare this
        /// value and never the class.
        /// </summary>
        public abstract IntegrationEventType TypeEvent { get; }
    }

    public sealed class IntegrationEventPurchaseInapp : IntegrationEvent
    {
        /// <summary>
        /// The reference is fixed by readonly, but the fields stay writable, so each send must set
        /// every field it needs before SendEvent.
        /// </summary>
        public static readonly IntegrationEventPurchaseInapp Get = new IntegrationEventPurchaseInapp();
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.PURCHASE_INAPP; } }
        public string ProductId;
    }

    public sealed class IntegrationEventPurchaseInappComplete : IntegrationEvent
    {
        public static readonly IntegrationEventPurchaseInappComplete Get = new IntegrationEventPurchaseInappComplete();
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.PURCHASE_INAPP_COMPLETE; } }
        /// <summary>
        /// The price and currency are carried as text, and nothing here parses them.
        /// </summary>
        public string TransactionId;
        public string ProductId;
        public string CurrencyCode;
        public string ActualPrice;
    }

    public sealed class IntegrationEventPurchaseInappFail : IntegrationEvent
    {
        public static readonly IntegrationEventPurchaseInappFail Get = new IntegrationEventPurchaseInappFail();
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.PURCHASE_INAPP_FAIL; } }
        public string ProductId;
    }

    public sealed class IntegrationEventBuyShopItem : IntegrationEvent
    {
        public static readonly IntegrationEventBuyShopItem Get = new IntegrationEventBuyShopItem();
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.BUY_SHOP_ITEM; } }
        /// <summary>
        /// The bought item's ShopData record; unlike the other fields, the name starts lower-case.
        /// </summary>
        public ShopData shopData;
    }

    /// <summary>
    /// Asks for an ad at a place (AdsController).
    /// </summary>
    public sealed class IntegrationEventShowAd : IntegrationEvent
    {
        public static readonly IntegrationEventShowAd Get = new IntegrationEventShowAd();
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.SHOW_AD; } }
        public IntegrationEventAdPlace AdPlace;
    }

    public sealed class IntegrationEventShowAdComplete : IntegrationEvent
    {
        public static readonly IntegrationEventShowAdComplete Get = new IntegrationEventShowAdComplete();
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.SHOW_AD_COMPLETE; } }
        /// <summary>
        /// The kind of ad that was shown, carried as a string rather than as an enum.
        /// </summary>
        public string AdType;
    }

    public sealed class IntegrationTrainerFightEvent : IntegrationEvent
    {
        public static readonly IntegrationTrainerFightEvent Get = new IntegrationTrainerFightEvent();
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.TRAINER_FIGHT; } }
        /// <summary>
        /// Carries only the outcome of the fight.
        /// </summary>
        public bool isWin;
    }

    public sealed class IntegrationPokemonCaughtEvent : IntegrationEvent
    {
        public static readonly IntegrationPokemonCaughtEvent Get = new IntegrationPokemonCaughtEvent();
        /// <summary>
        /// Carries no data: the kind alone is the message, so the shared instance can be sent
        /// without filling anything.
        /// </summary>
        public override IntegrationEventType TypeEvent { get { return IntegrationEventType.POKEMON_CAUGHT; } }
    }
}
