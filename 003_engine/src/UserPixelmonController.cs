using System;
using System.Collections.Generic;
using engine.events;

/// <summary>
/// The player's creatures: the user artikuls of type PIXELMON, with their level and HP.
/// </summary>
public class UserPixelmonController
{
    #region Singletone
    private UserPixelmonController() { }
    private static UserPixelmonController _instance = null;
    public static UserPixelmonController Get
    {
        get { return _instance ?? (_instance = new UserPixelmonController()); }
    }
    #endregion

    #region EventSystem
    public class EventData
    {
        public int artikulId { get; set; }
    }
    public enum EventType
    {
        TRAINING_SUCCESS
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

    #region Pixelmons
    /// <summary>
    /// The creatures the player holds (amount above 0).
    /// </summary>
    private List<UserArtikul> GetUserPixelmonArtikuls()
    {
        return UserArtikulController.Get.GetUserArtikulsByArtikulType(ArtikulType.PIXELMON).FindAll(ua => ua.amount > 0);
    }

    public List<PixelMonData> GetUserPixelMons()
    {
        return GetUserPixelmonArtikuls().ConvertAll(ua => ArtikulController.Get.GetPixelMonDataByArtikulId(ua.artikulId));
    }

    /// <summary>
    /// The creature's data for that level, or null.
    /// </summary>
    public PixelmonLevelData GetPixelmonLevelByLevel(int artikulId, int level)
    {
        PixelMonData pixelmon = ArtikulController.Get.GetPixelMonDataByArtikulId(artikulId);
        if (pixelmon == null || pixelmon.levels == null)
            return null;
        return pixelmon.levels.Find(levelData => levelData.level == level);
    }

    public PixelmonLevelData GetCurrentLevelPixelmon(int artikulId)
    {
        return GetPixelmonLevelByLevel(artikulId, UserArtikulController.Get.GetUserArtikulLevel(artikulId));
    }

    public int GetSavedPixelmonHP(int artikulId)
    {
        UserArtikul ua = UserArtikulController.Get.GetUserArtikulByArtikulId(artikulId);
        return ua == null ? 0 : ua.hp;
    }

    public int GetNewPixelmonsCnt()
    {
        return GetUserPixelmonArtikuls().FindAll(ua => ua.isNew).Count;
    }

    /// <summary>
    /// Creatures held in at least the count their current level asks for training.
    /// </summary>
    public int GetUpgradablePixelmonsCnt()
    {
        return GetUserPixelmonArtikuls().FindAll(ua =>
        {
            PixelmonLevelData level = GetCurrentLevelPixelmon(ua.artikulId);
            return level != null && level.monCount > 0 && ua.amount >= level.monCount;
        }).Count;
    }

    /// <summary>
    /// Trains the creature to its next level: the count its level asks for merges into one (the
    /// others are spent) and the level's essential is paid; false, with nothing spent, when either
    /// falls short or there is no next level.
    /// </summary>
    public bool TrainPixelmon(int artikulId)
    {
        UserArtikul ua = UserArtikulController.Get.GetUserArtikulByArtikulId(artikulId);
        PixelmonLevelData level = GetCurrentLevelPixelmon(artikulId);
        PixelmonLevelData next = level == null ? null : GetPixelmonLevelByLevel(artikulId, level.level + 1);
        int essential = UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_ESSENTIAL);
        if (next == null || level.monCount <= 0 || ua.amount < level.monCount || essential < level.essentialCount)
            return false;

        UserController.Get.SetUserMoney(MoneyType.MONEY_TYPE_ESSENTIAL, -level.essentialCount);
        UserArtikulController.Get.AddUserArtikulByArtikulId(artikulId, 1 - level.monCount);
        ua.level = next.level;
        ua.hp = next.hp;
        UserArtikulStorageData.Get.SaveObject(ua);
        UserController.Get.AddPokemonTrained();
        Dispatch(EventType.TRAINING_SUCCESS, new EventData { artikulId = artikulId });
        return true;
    }

    /// <summary>
    /// Gives every held creature a level of at least 1 and the HP of that level.
    /// </summary>
    public void PatchPixelmonLevelAndHP()
    {
        foreach (UserArtikul ua in GetUserPixelmonArtikuls())
        {
            ua.level = Math.Max(1, ua.level);
            PixelmonLevelData level = GetPixelmonLevelByLevel(ua.artikulId, ua.level);
            if (level != null)
                ua.hp = level.hp;
            UserArtikulStorageData.Get.SaveObject(ua);
        }
    }
    #endregion
}
