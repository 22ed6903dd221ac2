/*
 * Tracks the common pick, the first instrument record, whose owned items share one hp pool. The
 * getters derive the pick count and the remaining durability of the last pick. BiteWithCommonPike
 * spends one hp per bite, removes a pick each time hp reaches a multiple of the durability, and
 * raises ON_BITE.
 */
using System;
using engine.data;
using engine.events;

public class UserPickController
{
    #region Singletone
    private UserPickController() { }
    private static UserPickController _instance = null;
    public static UserPickController Get
    {
        get
        {
            return _instance ?? (_instance = new UserPickController());
        }
    }
    #endregion

    #region EventSystem
    public class EventData
    {
        public int artikulId { get; set; }
    }
    public enum EventType
    {
        ON_BITE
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

    /// <summary>
    /// Needs at least one instrument record; the first one in storage order is taken as the common
    /// pick.
    /// </summary>
    public int GetCommonPickArtikulId
    {
        get 
        {
            return InstrumentForGameStorageData.Get.GetValues()[0].id;
        }
    }

    public int GetCommonPickCount
    {
        get 
        {
            UserArtikul ua = UserArtikulController.Get.GetUserArtikulByArtikulId(GetCommonPickArtikulId);
            if(ua == null) return 0;
            return ua.amount;
        }
    }

    /// <summary>
    /// hp is the total over all held picks, so the last pick's share is hp minus a full durability
    /// for each other pick: amount 3, durability 10 and hp 25 give 25 - 2*10 = 5.
    /// </summary>
    public int GetCommonPickLastDurability
    {
        get
        {
            UserArtikul ua = UserArtikulController.Get.GetUserArtikulByArtikulId(GetCommonPickArtikulId);
            if (ua == null) return 0;
            if (ua.amount == 0) return 0;
            if (ua.amount == 1) return ua.hp;

            InstrumentForGameData data = InstrumentForGameStorageData.Get.GetObjectByKey(GetCommonPickArtikulId);
            return ua.hp - (ua.amount - 1) * data.durability;
        }
    }

    /// <summary>
    /// hp is kept at 0 or above and is saved before the removal check. With durability 10, hp 21
    /// becomes 20, a multiple of 10, so one pick is removed; hp 0 also triggers removal.
    /// </summary>
    public void BiteWithCommonPike()
    {
        int pickId = GetCommonPickArtikulId;
        UserArtikul ua = UserArtikulController.Get.GetUserArtikulByArtikulId(pickId);
        if (ua == null || ua.amount == 0) return;

        InstrumentForGameData commonPickData = InstrumentForGameStorageData.Get.GetObjectByKey(pickId);
        ua.hp -= 1;
        if (ua.hp < 0) ua.hp = 0;
        UserArtikulStorageData.Get.SaveObject(ua);

        if(ua.hp % commonPickData.durability == 0)
        {
            UserArtikulController.Get.RemovePike(pickId);
        }
        Dispatch(EventType.ON_BITE, new EventData() { artikulId = pickId });
    }
}
