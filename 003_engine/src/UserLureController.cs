/*
 * Places lures at map coordinates and keeps their records in lure storage. Using a lure consumes
 * one lure item, saves a record with the current time and position, and raises ADD_LURE.
 * GetActiveLures then returns the records still within the lure lifetime and deletes the rest from
 * storage during its scan.
 */
using System;
using System.Collections.Generic;
using engine.data;
using engine.events;
using engine.helpers;

public class UserLureController
{
    #region Singletone
    private UserLureController() { }
    private static UserLureController _instance = null;
    public static UserLureController Get
    {
        get
        {
            return _instance ?? (_instance = new UserLureController());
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
        ADD_LURE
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

    #region Managment
    private void Save(UserLureData userLure)
    {
        UserLureStorageData.Get.SaveObject(userLure);
    }
    
    /// <summary>
    /// The lure item is charged by passing -1 to AddUserArtikulByArtikulId before the record is
    /// created. The event's artikulId field carries the new record's Id, not the lure's artikul id.
    /// </summary>
    public void UseLureAtGeoCoordinates(double latitude, double longitude)
    {
        int lureId = ArtikulController.Get.GetLureData().id;
        UserArtikulController.Get.AddUserArtikulByArtikulId(lureId, -1);
        UserLureData userLure = UserLureStorageData.Get.NewObject();
        userLure.artikulId = lureId;
        userLure.cTime = Utility.Time;
        userLure.latitude = latitude;
        userLure.longitude = longitude;

        Save(userLure);
        Dispatch(EventType.ADD_LURE, new EventData() { artikulId = userLure.Id });
    }

    public void RemoveLure(UserLureData userLure)
    {
        UserLureStorageData.Get.RemoveObject(userLure.Id);
    }

    /// <summary>
    /// A lure is active while cTime + lifeTime &gt; now. With cTime 1000 and lifeTime 3600 it is
    /// kept at 4599 and removed at 4600. Every lure is checked against the same LureData lifetime.
    /// </summary>
    public List<UserLureData> GetActiveLures()
    {
        List<UserLureData> activeLures = new List<UserLureData>();
        List<UserLureData> allLures = UserLureStorageData.Get.GetValues();

        for(int i = 0; i < allLures.Count; ++i)
        {
            LureData lureData = ArtikulController.Get.GetLureData();
            if(allLures[i].cTime + lureData.lifeTime > Utility.Time)
            {
                activeLures.Add(allLures[i]);
            }
            else
            {
                UserLureStorageData.Get.RemoveObject(allLures[i].Id);
            }
        }
        return activeLures;
    }
    #endregion
}
