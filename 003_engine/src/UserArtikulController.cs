/*
 * Keeps the player's owned item records in UserArtikulStorageData: it looks them up, counts units
 * of specific items and changes amounts. AddUserArtikulByArtikulId does the main work. It clamps
 * the new amount, keeps creature and instrument hp in step with it, saves the record, and then
 * announces the change through a static event dispatcher that other controllers subscribe to.
 * Reads go straight to storage and keep no local copy.
 */
using System.Collections.Generic;
using UnityEngine;
using engine.events;
using engine.helpers;
using engine.unity;

public class UserArtikulController
{
    private UserArtikulController() {}
    private static UserArtikulController _instance = null;
    public static UserArtikulController Get
    {
        get
        {
            return _instance ?? (_instance = new UserArtikulController());
        }
    }
    /// <summary>
    /// Static and shared by all callers, so subscriptions survive independently of the singleton
    /// instance.
    /// </summary>
    private static readonly BaseEvent<EventData> Dispatcher = new BaseEvent<EventData>();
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

    public class EventData
    {
        public int artikulId { get; set; }
        /// <summary>
        /// Holds the applied signed change, which can be smaller than the one requested.
        /// ARTIKUL_NOT_NEW leaves it at 0.
        /// </summary>
        public int count { get; set; }
    }

    public enum EventType
    { 
        ARTIKUL_CHANGED,
        ARTIKUL_ADD,
        ARTIKUL_REMOVE,
        ARTIKUL_NOT_NEW
    }
        
    private void Save(UserArtikul userArtikul)
    {
        UserArtikulStorageData.Get.SaveObject(userArtikul);
    }
    private void Save(UserLureData userLure)
    {
        UserLureStorageData.Get.SaveObject(userLure);
    }
    
    public UserArtikul GetUserArtikul(int userArtikulId)
    {
        return UserArtikulStorageData.Get.GetObjectByKey(userArtikulId);
    }
    public UserArtikul GetUserArtikulByArtikulId(int artikulId)
    {
        // At most one record per artikul id is expected, and null means the user owns none of that
        // item.
        return UserArtikulStorageData.Get.SearchUnique(0, artikulId);
    }
    public List<UserArtikul> GetUserArtikulsByArtikulType(ArtikulType type)
    {
        return UserArtikulStorageData.Get.Search(1, type);
    }

    public int GetUserArtikulCount(int artikulId)
    {
        var userArtikul = GetUserArtikulByArtikulId(artikulId);
        return userArtikul != null ? userArtikul.amount : 0;
    }
    public int GetArtikulIdByUserArtikulId(int userArtikulId)
    {
        var userArtikul = GetUserArtikul(userArtikulId);
        return userArtikul == null ? 0 : userArtikul.artikulId;
    }

    public int GetCubesCount()
    {
        var cubeData = ArtikulController.Get.GetCubeData();
        return cubeData != null ? GetUserArtikulCount(cubeData.id) : 0;
    }
    public int GetLuresCount()
    {
        var lure = ArtikulController.Get.GetLureData();
        return lure != null ? GetUserArtikulCount(lure.id) : 0;
    }
    public int GetBaitsCount()
    {
        var bait = ArtikulController.Get.GetBaitData();
        return bait != null ? GetUserArtikulCount(bait.id) : 0;
    }

    public UserLureData GetUserLureByUserLureArtikulId(int userLureArtikulId)
    {
        return UserLureStorageData.Get.GetObjectByKey(userLureArtikulId);
    }

    public int GetUserArtikulLevel(int artikulId) 
    {
        // A missing record or a level of zero or below both report level 1.
        return GetUserArtikulByArtikulId(artikulId) != null ? GetUserArtikulByArtikulId(artikulId).level > 0 ? GetUserArtikulByArtikulId(artikulId).level : 1 : 1;
    }
    
    public void AddUserArtikulByArtikulId(int atrikulId, int count)
    {
        // Saves by default; the three-argument form lets callers skip the save while events still
        // fire.
        AddUserArtikulByArtikulId(atrikulId, count, true);
    }
    public void AddUserArtikulByArtikulId(int atriculId, int count, bool isNeedArtikulSave)
    {
        // A zero change returns early, so no event is sent.
        if (count == 0)
        {
            return;
        }

		var userArtikul = GetUserArtikulByArtikulId(atriculId);
		// The item definition must exist, because its max count and type are read below.
		var artikul = ArtikulController.Get.GetArtikul(atriculId);

        int realCount = 0;
        if (userArtikul != null)
        {
			int newAmount = userArtikul.amount + count;
            // A maxCount of 0 means no upper limit, leaving only the floor of 0. Example: amount
            // 8, max 10, count +5 clamps to 10 and gives realCount 2.
            int max = artikul.maxCount == 0 ? newAmount : artikul.maxCount;
            newAmount = Mathf.Clamp(newAmount, 0, max);

            realCount = newAmount - userArtikul.amount;

            int oldAmount = userArtikul.amount; // все таки проверяет, что оно становится 0, и тогда жпешка становится на 0
            userArtikul.amount = newAmount;
            // Any change in amount clears the used flag.
            userArtikul.used = false;

            if (artikul.artikulType == ArtikulType.INSTRUMENT_FOR_GAME)
            {
                var instrumentForGame = InstrumentForGameStorageData.Get.GetObjectByKey(atriculId);

                if (count > 0)
                {
                    // hp is the durability pool of the whole stack: each unit actually added brings a
                    // full durability.
                    userArtikul.hp += realCount * instrumentForGame.durability;
                }
                else
                {
                    // Removal takes whole units and keeps the partly worn top unit. Example:
                    // durability 10, amount 3, hp 25 gives a top unit of 5, and removing one
                    // leaves 10 + 5 = 15.
                    if (oldAmount != 0 && userArtikul.amount != 0)
                    {
                        var curDurability = userArtikul.hp - (oldAmount - 1) * instrumentForGame.durability;
                        userArtikul.hp = (userArtikul.amount - 1) * instrumentForGame.durability + curDurability;
                    }
                    else
                    {
                        // An empty stack keeps no durability.
                        userArtikul.hp = 0;
                    }
                }
            }
        }
        else
        {
            // A new record takes the requested count without clamping, starts at level 1 and is
            // marked new.
            realCount = count;
            userArtikul = UserArtikulStorageData.Get.NewObject();
            userArtikul.amount = count;
            userArtikul.artikulId = atriculId;
            userArtikul.cTime = Utility.Time;
            userArtikul.used = false;
            userArtikul.level = 1;
            userArtikul.isNew = true;

            if (artikul.artikulType == ArtikulType.PIXELMON)
            {
                // A new creature gets the hp of its level-1 data.
                PixelmonLevelData lvlData = UserPixelmonController.Get.GetPixelmonLevelByLevel(atriculId, 1);
                userArtikul.hp = lvlData.hp;
            }
            else if (artikul.artikulType == ArtikulType.INSTRUMENT_FOR_GAME)
            {
                var instrumentForGame = InstrumentForGameStorageData.Get.GetObjectByKey(atriculId);
                userArtikul.hp = count * instrumentForGame.durability;
            }
        }

        if (userArtikul != null)
        {
            if (isNeedArtikulSave)
            {
                Save(userArtikul);
            }

            Dispatch(EventType.ARTIKUL_CHANGED, new EventData { artikulId = userArtikul.artikulId, count = realCount });
            // ADD or REMOVE follows the sign of the requested count rather than realCount, so a
            // clamped add still fires ARTIKUL_ADD with a count of 0.
            Dispatch((count > 0 ? EventType.ARTIKUL_ADD : EventType.ARTIKUL_REMOVE),
                     new EventData { artikulId = userArtikul.artikulId, count = realCount });
        }
    }

    public void RemovePike(int atriculId)
    {
        // The record must exist; the amount drops by one, never below zero.
        var userArtikul = GetUserArtikulByArtikulId(atriculId);
        var artikul = ArtikulController.Get.GetArtikul(atriculId);

        userArtikul.amount = Mathf.Max(0, userArtikul.amount - 1);

        Save(userArtikul);

        // Both events report -1 even when the amount was already zero.
        Dispatch(EventType.ARTIKUL_CHANGED, new EventData { artikulId = userArtikul.artikulId, count = -1 });
        Dispatch(EventType.ARTIKUL_REMOVE, new EventData { artikulId = userArtikul.artikulId, count = -1 });
    }

    public void SetArtikulNotNew(int artId)
    {
        var userArtikul = GetUserArtikulByArtikulId(artId);
        // The record must exist; ARTIKUL_NOT_NEW is always sent, even when the flag was already
        // false.
        userArtikul.isNew = false;
        Save(userArtikul);
        
        Dispatch(EventType.ARTIKUL_NOT_NEW, new EventData { artikulId = userArtikul.artikulId });
    }

    public void Unlag()
    {
        // Saves the cube record again unchanged if the user owns one; the cube definition must
        // exist.
        var userArtikul = GetUserArtikulByArtikulId(ArtikulController.Get.GetCubeData().id);
        if (userArtikul != null)
        {
            Save(userArtikul);
        }
    }
}
