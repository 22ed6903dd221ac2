/*
 * Keeps the single player record (storage key 1) loaded in CurrentUser and routes each change to
 * it through setters that adjust the value, write the record back with Save and raise events on
 * one static dispatcher. InitUserData must run first: it creates or loads the record, fills in
 * missing parts, applies patches and builds the skill cache. The skill cache merges stored skills
 * whose needs pass with skills from artikuls in active slots. It is rebuilt whenever a slot's
 * state is set, and add and remove events are computed against the previous cache. Level and
 * league are recomputed from exp and cups by stepping one at a time.
 */
using System;
using System.Collections.Generic;
using engine.data;
using engine.events;
using engine.helpers;
using engine.unity;

public class UserController
{ //Singleton
    private UserController() {}
    private static UserController _instance = null;
    /// <summary>
    /// Created on first access to Get; later calls return the same instance, so CurrentUser is
    /// shared across the program.
    /// </summary>
    public static UserController Get { get { return _instance ?? (_instance = new UserController()); } }

    #region EventSystem
    /// <summary>
    /// One payload shape for all event types; which fields are filled depends on the event.
    /// USER_MONEY_CHANGED puts the money type in intValue0 and the requested delta in intValue1.
    /// USER_SLOT_ACTIVE_CHANGED puts the artikul id in intValue0 and the new state in boolValue.
    /// Skill events put the skill id in intValue0.
    /// </summary>
    public sealed class EventData
    {
        public int intValue0;
        public int intValue1;
        public bool boolValue;
        public EventData(int iValue0) { intValue0 = iValue0; }
        public EventData(int iValue0, bool bValue) { intValue0 = iValue0; boolValue = bValue; }
        public EventData(int iValue0, int iValue1) { intValue0 = iValue0; intValue1 = iValue1;}
    }
    public enum EventType
    {
        USER_DATA_LOADED,
        USER_EXP_CHANGED,
        USER_MONEY_CHANGED,
        USER_NICK_CHANGED,
        USER_SKIN_CHANGED,
        USER_CHANGED,

        SKILLS_UPDATE,
        SKILL_ADD,
        SKILL_REMOVE,
        USER_LEVEL_CHANGED,

        USER_SLOT_SET,
        USER_SLOT_UNSET,
        USER_SLOT_ACTIVE_CHANGED,
        USER_PIXELMONS_DECK_CHANGED,
        USER_LEAGUE_CHANGED
    }
    /// <summary>
    /// Static, so subscribers receive events raised through any caller.
    /// </summary>
    private static readonly BaseEvent<EventData> Dispatcher = new BaseEvent<EventData>();
    /// <summary>
    /// Events raised without data, such as USER_CHANGED, pass null to their handlers.
    /// </summary>
    public static void Dispatch<EventType>(EventType evnt, EventData arg = null)
    {
        Dispatcher.Dispatch(arg, evnt);
    }
    /// <summary>
    /// A handler already registered for this event type is not added again, so repeated Subscribe
    /// calls still deliver each event to it once.
    /// </summary>
    public static void Subscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }
    /// <summary>
    /// Removing a handler that was never subscribed does nothing.
    /// </summary>
    public static void Unsubscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }

    public static bool Contains<TypeEvent>(TypeEvent typeEvent, Action<EventData> action)
    {
        return Dispatcher.Contains(action, typeEvent);
    }
    #endregion

    /// <summary>
    /// Null until InitUserData runs; most members below dereference it without a check.
    /// </summary>
    public UserData CurrentUser;

    #region PersonData

    /// <summary>
    /// The player record lives under key 1, so its presence decides between first-time setup and
    /// loading.
    /// </summary>
    public bool HasUserData
    {
        get { return UserStorageData.Get.GetObjectByKey(1) != null; }
    }

    /// <summary>
    /// nick is used only when no record exists yet and is ignored for an existing user. Patches run
    /// after either path so they see a fully initialized CurrentUser, and USER_DATA_LOADED is
    /// raised last.
    /// </summary>
    public void InitUserData(string nick = "")
    {
        if(!HasUserData)
        {
            FirstInit(nick);
        }
        else
        {
            InitUser();
        }

        UserPatchesController.Get.ApplyPatches();

        Dispatch(EventType.USER_DATA_LOADED);
    }

    /// <summary>
    /// Builds the default record and saves it, then loads it back through InitUser so both paths
    /// share the same filling-in and skill cache setup.
    /// </summary>
    private void FirstInit(string nick)
    {
        UserData data = UserStorageData.Get.NewObject();
        data.user = new User();
        data.user.exp = 0;
        data.user.level = 1;
        data.user.money[MoneyType.MONEY_TYPE_COINS] = 0;
        data.user.money[MoneyType.MONEY_TYPE_GEMS] = 0;
        data.user.money[MoneyType.MONEY_TYPE_ESSENTIAL] = 0;
        data.user.nick = nick;
        data.user.isPayment = false;
        data.user.timeRegistered = Utility.Time;
        data.user.cups = 0;
        data.user.league = 1;
        data.user.blocked = false;

        data.skillStorage = new Dictionary<SkillId, SkillData>();
        data.slotStorage = new List<UserSlotData>();
        data.activeLureStorage = new List<UserLureData>();
        data.alreadySeenPixelmons = new List<int>();

        data.settings.firstInitSpawn = false;
        data.settings.notifInitSpawn = false;
        data.settings.savedPixelmonDeck = new List<int>();
        data.settings.activeAR = false;
        data.settings.musicOn = true;
        data.settings.soundOn = true;
        data.settings.screenshotCounter = 0;

        data.stats = new UserStatsData();
        data.stats.firstShowGameMap = false;
        data.stats.firstShowTraining = false;
        data.stats.firstDeckShow = false;

        // Must be saved before InitUser, which reads the record from storage by key 1 rather than
        // using this local object.
        UserStorageData.Get.SaveObject(data);

        InitUser();

        // The bonus and the default skin need CurrentUser to be set, so they come after InitUser.
        // The skin step runs after the bonus, so any skin items held by then are considered. A
        // StartBonus of 0 skips the bonus.
        int startBonus = SettingsController.Get.StartBonus;
        if(startBonus != 0) BonusController.Get.ProcessBonus(startBonus).Apply();

        SetDefaultActiveSkin();

    }

    /// <summary>
    /// Loads key 1 into CurrentUser and fills fields that an older saved record may lack: league 0
    /// becomes 1, and null stats, tutorial, slot and skill containers get empty instances. Nothing
    /// is saved here.
    /// </summary>
    private void InitUser()
    {
        CurrentUser = UserStorageData.Get.GetObjectByKey(1);

        if(CurrentUser.user.league == 0)
        {
            CurrentUser.user.league = 1;
        }

        if(CurrentUser.stats == null)
        {
            CurrentUser.stats = new UserStatsData();
        }

        if(CurrentUser.tutorial == null)
        {
            CurrentUser.tutorial = new UserTutorialData();
        }
        if(CurrentUser.slotStorage == null)
        {
            CurrentUser.slotStorage = new List<UserSlotData>();
        }
        if(CurrentUser.skillStorage == null)
        {
            CurrentUser.skillStorage = new Dictionary<SkillId, SkillData>();
        }
        

        // InitCacheSkills runs before CreateUserSkillCache, which clears and refills the cached
        // dictionaries.
        CurrentUser.InitCacheSkills();

        CreateUserSkillCache();
    }

    /// <summary>
    /// Сохранить данные в стораж
    /// </summary>
    /// <param name="dispatch">Отправить ивент обновления свойств игрока</param>
    private void Save(bool dispatch = true)
    {
        // Writes the whole record. Callers pass false when they raise a more specific event or
        // none at all.
        UserStorageData.Get.SaveObject(CurrentUser);
        if(dispatch) Dispatch(EventType.USER_CHANGED);
    }

    /// <summary>
    /// Returns 1 when no user is loaded yet, so it can be called before InitUserData.
    /// </summary>
    public int GetUserLevel()
    {
        return CurrentUser == null ? 1 : CurrentUser.user.level;
    }

    public int GetUserExp()
    {
        return CurrentUser.user.exp;
    }

    /// <summary>
    /// delta is added and the result is floored at 0, e.g. exp 30 with delta -50 gives 0. Events go
    /// out in this order: USER_LEVEL_CHANGED if the level moved, USER_CHANGED from Save, then
    /// USER_EXP_CHANGED.
    /// </summary>
    public void SetUserExp(int delta)
    {
        CurrentUser.user.exp += delta;

        CurrentUser.user.exp = Math.Max(0, CurrentUser.user.exp);

        if(CheckUserLevel()) Dispatch(EventType.USER_LEVEL_CHANGED);
        Save();

        Dispatch(EventType.USER_EXP_CHANGED);
    }

    public int GetUserMoney(MoneyType type)
    {
        return CurrentUser.user.money[type];
    }

    /// <summary>
    /// The balance is floored at 0, but the event carries the requested delta, not the applied
    /// change: 5 coins with delta -10 leaves 0 and reports -10.
    /// </summary>
    public void SetUserMoney(MoneyType type, int delta)
    {
        CurrentUser.user.money[type] += delta;

        CurrentUser.user.money[type] = Math.Max(0, CurrentUser.user.money[type]);

        Save();

        EventData eData = new EventData((int)type, delta);
        Dispatch(EventType.USER_MONEY_CHANGED, eData);
    }

    /// <summary>
    /// Вызывет эвент USER_CHANGED
    /// </summary>
    public void SetUserCups(int delta)
    {
        // Cups are clamped to 0..MaxCups, e.g. 10 cups with delta -30 gives 0. The league is
        // recomputed before saving. USER_LEAGUE_CHANGED comes before the second USER_CHANGED,
        // since Save has already raised one.
        CurrentUser.user.cups += delta;
        CurrentUser.user.cups = UnityEngine.Mathf.Clamp(CurrentUser.user.cups, 0, LeagueController.Get.MaxCups);
        bool isLeagueChanged = CheckUserLeague();
        Save();

        if(isLeagueChanged) Dispatch(EventType.USER_LEAGUE_CHANGED);

        Dispatch(EventType.USER_CHANGED);
    }


    public void SetActiveAR(bool isActive)
    {
        // An unchanged value returns early, so no save and no USER_CHANGED happen; the music,
        // sound and shop version setters below work the same way.
        if (CurrentUser.settings.activeAR == isActive) return;
        CurrentUser.settings.activeAR = isActive;
        Save();
    }

    public void ScreenShotCounterInc()
    {
        ++CurrentUser.settings.screenshotCounter;
        Save();
    }

    public int ScreenShotNum
    {
        get { return CurrentUser.settings.screenshotCounter; }
    }

    public void SetFirstInitSpawn()
    {
        CurrentUser.settings.firstInitSpawn = true;
        Save();
    }

    public void SetNotifInitSpawn()
    {
        CurrentUser.settings.notifInitSpawn = false;
        Save();
    }

    public void SetMusicOn(bool isOn)
    {
        if (CurrentUser.settings.musicOn == isOn) return;
        CurrentUser.settings.musicOn = isOn;
        Save();
    }

    public void SetSoundOn(bool isOn)
    {
        if (CurrentUser.settings.soundOn == isOn) return;
        CurrentUser.settings.soundOn = isOn;
        Save();
    }

    public void SetShopSeenDeployVersion(int shopVersion)
    {
        if(CurrentUser.settings.shopSeenVersion == shopVersion) return;
        CurrentUser.settings.shopSeenVersion = shopVersion;
        Save();
    }

    /// <summary>
    /// Saves without USER_CHANGED and raises USER_NICK_CHANGED instead.
    /// </summary>
    public void ChangeNick(string nick)
    {
        CurrentUser.user.nick = nick;
        Save(false);
        Dispatch(EventType.USER_NICK_CHANGED);
    }

    /// <summary>
    /// Saved without raising any event.
    /// </summary>
    public void SetUserBan(bool status)
    {
        CurrentUser.user.blocked = status;
        Save(false);
    }

    public void SetJoistickPosition(JoisticPosition position)
    {
        CurrentUser.settings.joistickPosition = position;
        Save();
    }
    #endregion

    #region SkillAndSkins

    /// <summary>
    /// Reads only the cache built by CreateUserSkillCache, not skillStorage. Stored skills whose
    /// needs fail, and skills from inactive slots, return null here.
    /// </summary>
    public SkillData GetUserSkill(SkillId skillId)
    {
        SkillData skill = null;
        CurrentUser.CachedSkills.TryGetValue(skillId, out skill);
        return skill;
    }

    /// <summary>
    /// With no skill the neutral value is returned: 1 for multipliers and 0 for sums, as in the
    /// three methods below.
    /// </summary>
    public float GetFloatMultModifier(SkillId skillId)
    {
        SkillData skill = GetUserSkill(skillId);
        if (skill == null) return 1;
        else return skill.floatValMult;
    }

    public float GetFloatSummModifier(SkillId skillId)
    {
        SkillData skill = GetUserSkill(skillId);
        if (skill == null) return 0;
        else return skill.floatValSum;
    }

    public int GetIntMultModifier(SkillId skillId)
    {
        SkillData skill = GetUserSkill(skillId);
        if (skill == null) return 1;
        else return skill.intValMult;
    }

    public int GetIntSummModifier(SkillId skillId)
    {
        SkillData skill = GetUserSkill(skillId);
        if (skill == null) return 0;
        else return skill.intValSum;
    }

    public void ClearUserSlots()
    {
        CurrentUser.slotStorage.Clear();
        Save();
    }

    /// <summary>
    /// Takes a user artikul id, while SetArtikulInSlot below takes an artikul id and looks up the
    /// user's item for it. Both do nothing when no item is found or its amount is 0.
    /// </summary>
    public void SetUserArtikulInSlot(int userArtikulId, bool isActive = false)
    {
        UserArtikul userArtikul = UserArtikulController.Get.GetUserArtikul(userArtikulId);
        if (userArtikul == null || userArtikul.amount == 0) return;
        AddSlot(userArtikul.artikulId, userArtikul.Id, isActive);
    }

    public void SetArtikulInSlot(int artikulId, bool isActive=false)
    {
        UserArtikul userArtikul = UserArtikulController.Get.GetUserArtikulByArtikulId(artikulId);
        if (userArtikul == null || userArtikul.amount == 0) return;
        AddSlot(userArtikul.artikulId, userArtikul.Id, isActive);
    }

    /// <summary>
    /// The slot is removed only while the user still holds the item with an amount above 0.
    /// </summary>
    public void RemoveArtikulFromSlot(int artikulId)
    {
        UserArtikul userArtikul = UserArtikulController.Get.GetUserArtikulByArtikulId(artikulId);
        if (userArtikul == null || userArtikul.amount == 0) return;
        RemoveSlot(userArtikul.artikulId, userArtikul.Id);
    }

    /// <summary>
    /// Acts on the first slot with this artikul id. The skill cache is rebuilt and the record saved
    /// even when the state is unchanged, but USER_SLOT_ACTIVE_CHANGED is raised only on a real
    /// change.
    /// </summary>
    public void SetActiveSlot(int artikulId, bool isActive)
    {
        UserSlotData slot = GetUserSlotDataByArtikulId(artikulId);
        if (slot == null || slot.artikulid == 0) return;

        bool stateChanged = slot.isActive != isActive;
        slot.isActive = isActive;
        CreateUserSkillCache();

        if (stateChanged) Dispatch(EventType.USER_SLOT_ACTIVE_CHANGED, new EventData(artikulId, slot.isActive));

        Save();
    }

    /// <summary>
    /// Linear scan that returns the first match or null.
    /// </summary>
    public UserSlotData GetUserSlotDataByArtikulId(int id)
    {
        foreach (UserSlotData userSlot in CurrentUser.slotStorage)
        {
            if (userSlot.artikulid == id)
                return userSlot;
        }

        return null;
    }

    /// <summary>
    /// Returns matches in slot order. Each slot's artikul must resolve through ArtikulController,
    /// since its type is read without a null check.
    /// </summary>
    public void GetListUserSlotDataByArtikulType(out List<UserSlotData> slots, ArtikulType artikulType)
    {
        slots = new List<UserSlotData>();
        foreach(UserSlotData userSlot in CurrentUser.slotStorage)
        {
            ArtikulData artikul = ArtikulController.Get.GetArtikul(userSlot.artikulid);
            if (artikul.artikulType == artikulType)
            {
                slots.Add(userSlot);
            }
        }
    }

    /// <summary>
    /// Sets the used flag on the user's item after slotting it as active.
    /// </summary>
    public void ActivateArticulInSlot(int artId)
    {
        SetArtikulInSlot(artId, true);
        UserArtikul usrArt = UserArtikulController.Get.GetUserArtikulByArtikulId(artId);
        usrArt.used = true;
    }

    /// <summary>
    /// Ids of 0 are rejected. The new slot is appended without a duplicate check; if the artikul is
    /// already slotted, SetActiveSlot acts on the earlier slot. SetActiveSlot sets the state,
    /// rebuilds skills and saves, so USER_SLOT_SET arrives after those events.
    /// </summary>
    private void AddSlot(int artikulId, int userArtikulId, bool isActive=false)
    {
        if (artikulId == 0 || userArtikulId == 0) return;
        EventData data = new EventData(artikulId);

        UserSlotData newSlot = new UserSlotData();
        newSlot.artikulid = artikulId;
        newSlot.userArtikulid = userArtikulId;
        CurrentUser.slotStorage.Add(newSlot);

        SetActiveSlot(artikulId, isActive);

        Dispatch(EventType.USER_SLOT_SET, data);
    }

    private void RemoveSlot(int artikulId, int userArtikulId)
    {
        if (artikulId == 0 || userArtikulId == 0) return;
        EventData data = new EventData(artikulId);

        UserSlotData slot = GetUserSlotDataByArtikulId(artikulId);
        // The skill cache is rebuilt and the user saved, as when a slot is added.
        CurrentUser.slotStorage.Remove(slot);
        CreateUserSkillCache();
        Save();
        Dispatch(EventType.USER_SLOT_UNSET, data);
    }
    #endregion

    #region Level

    /// <summary>
    /// Treats expToNextLevel as a total-exp threshold and moves one level per recursive call. With
    /// thresholds 100, 200 and 300 for levels 1 to 3, level 1 with 250 exp climbs to 2 (250 ≥ 100),
    /// then to 3 (250 ≥ 200), then stops because 250 &lt; 300 and 250 ≥ 200. Returns true if any
    /// step happened. A cap level never climbs.
    /// </summary>
    private bool CheckUserLevel()
    {
        LevelData lvl = LevelsController.Get.GetLevelDataByLevel(CurrentUser.user.level);
        int diff = CurrentUser.user.exp - lvl.expToNextLevel;

        if(diff >= 0 && !lvl.isCapLevel)
        {
            CurrentUser.user.level++;
            CheckUserLevel();
            return true;
        }

        // Drops a level when exp is below the previous level's threshold, e.g. level 3 with 150
        // exp falls to 2 because 150 < 200. Level 1 never drops.
        if(CurrentUser.user.level > 1) // if not the first lvl
        {
            LevelData prevLvl = LevelsController.Get.GetLevelDataByLevel(CurrentUser.user.level - 1);
            diff = CurrentUser.user.exp - prevLvl.expToNextLevel;

            if (diff < 0)
            {
                CurrentUser.user.level--;
                CheckUserLevel();
                return true;
            }
        }

        return false;
    }
    #endregion


    #region League

    /// <summary>
    /// Moves the stored league one step toward the league implied by cups and recurses until the
    /// leagueNumbers match. League 1 with cups mapping to league 3 goes to 2, then to 3, and
    /// returns true.
    /// </summary>
    private bool CheckUserLeague()
    {
        LeagueData oldLeague = LeagueController.Get.GetLeague(CurrentUser.user.league);
        LeagueData newLeague = LeagueController.Get.GetLeagueByCups(CurrentUser.user.cups);
        
        if(newLeague.leagueNumber > oldLeague.leagueNumber)
        {
            CurrentUser.user.league++;
            CheckUserLeague();
            return true;
        }
        else if(newLeague.leagueNumber < oldLeague.leagueNumber)
        {
            CurrentUser.user.league--;
            CheckUserLeague();
            return true;
        }

        return false;
    }
    #endregion


    #region UserSkillCache
    /// <summary>
    /// Copies the current cache into CachedSkillsTemp as the before state, then refills
    /// CachedSkills in place. It adds stored skills whose needs pass, plus the skills
    /// ArtikulController applies for artikuls in active slots. Both dictionaries are reused, so
    /// code holding CachedSkills sees the new content.
    /// </summary>
    private void CreateUserSkillCache()
    {
        UserData user = CurrentUser;
        Dictionary<SkillId, SkillData> cacheUserSkillsNew = user.CachedSkills;
        Dictionary<SkillId, SkillData> cacheUserSkillsOld = user.CachedSkillsTemp;

        cacheUserSkillsOld.Clear();
        cacheUserSkillsOld.AddAll(cacheUserSkillsNew);

        cacheUserSkillsNew.Clear();

        NeedData failedNeed = null;
        foreach (KeyValuePair<SkillId, SkillData> skill in user.skillStorage)
        {
            if (!NeedsController.Get.CheckNeeds(skill.Value.needs, out failedNeed))
            {
                continue;
            }
            cacheUserSkillsNew.Add(skill.Key, skill.Value);
        }

        List<int> usefulArticules = new List<int>();

        // Only active slots with a nonzero artikul id contribute skills; inactive slots stay in
        // storage but add nothing.
        foreach (UserSlotData userSlot in user.slotStorage)
        {
            if (userSlot.artikulid == 0 || !userSlot.isActive) continue;
            usefulArticules.Add(userSlot.artikulid);
        }

        ArtikulController.Get.ApplySkillsForArtikuls(cacheUserSkillsNew, usefulArticules.ToArray());

        SendEventsChangeSkills(cacheUserSkillsNew, cacheUserSkillsOld);
    }

    /// <summary>
    /// Always raises SKILLS_UPDATE, then compares keys only. Old {A,B} and new {B,C} raise
    /// SKILL_ADD for C and SKILL_REMOVE for A; B raises nothing even if its values changed.
    /// </summary>
    private void SendEventsChangeSkills(Dictionary<SkillId, SkillData> cacheUserSkillsNew, Dictionary<SkillId, SkillData> cacheUserSkillsOld)
    {
        Dispatch(EventType.SKILLS_UPDATE);

        foreach (SkillId skillId in cacheUserSkillsNew.Keys)
        {
            if (!cacheUserSkillsOld.ContainsKey(skillId))
            {
                Dispatch(EventType.SKILL_ADD, new EventData((int)skillId));
            }
        }
        foreach (SkillId skillId in cacheUserSkillsOld.Keys)
        {
            if (!cacheUserSkillsNew.ContainsKey(skillId))
            {
                Dispatch(EventType.SKILL_REMOVE, new EventData((int)skillId));
            }
        }
    }
    #endregion

    #region Stats
    /// <summary>
    /// Stat counters are saved without USER_CHANGED.
    /// </summary>
    public void AddAdShown()
    {
        CurrentUser.stats.adsShown++;
        Save(false);
    }

    public void AddPokemonCaught()
    {
        CurrentUser.stats.pokemonsCaught++;
        Save(false);
    }

    public void AddTryPokemonCaught()
    {
        CurrentUser.stats.tryPokemonsCaught++;
        Save(false);
    }

    public void AddPokemonTrained()
    {
        CurrentUser.stats.pokemonTrained++;
        Save(false);
    }

    public void AddTrainerFight()
    {
        CurrentUser.stats.trainersFight++;
        Save(false);
    }

    public void AddPVPWin()
    {
        CurrentUser.stats.fightsWin++;
        Save(false);
    }

    public void AddMetersWalked(int meters)
    {
        CurrentUser.stats.metersWalked += meters;
        Save(false);
    }

    public void FirstDeckShow()
    {
        CurrentUser.stats.firstDeckShow = true;
        Save(false);
    }

    public void FirstShowGameMap()
    {
        CurrentUser.stats.firstShowGameMap = true;
        Save(false);
    }

    public void FirstShowTraining()
    {
        CurrentUser.stats.firstShowTraining = true;
        Save(false);
    }

    #endregion

    #region Tutorial

    /// <summary>
    /// Steps are stored by enum name; a step already recorded is not added or saved again.
    /// </summary>
    public void SaveTutorialStep(TutorialController.StepId stepId)
    {
        if(!CurrentUser.tutorial.completeSteps.Contains(stepId.ToString()))
        {
            CurrentUser.tutorial.completeSteps.Add(stepId.ToString());
            Save(false);
        }
    }

    public void SaveAstralTwinUsed()
    {
        if(!CurrentUser.tutorial.isAstralTwinUsed)
        {
            CurrentUser.tutorial.isAstralTwinUsed = true;
            Save(false);
        }
    }

    public void SaveAstralTwinComplete()
    {
        if(!CurrentUser.tutorial.isAstralTwinComplete)
        {
            CurrentUser.tutorial.isAstralTwinComplete = true;
            Save(false);
        }
    }

    /// <summary>
    /// Unlike the two methods above, this saves even when the flag was already set.
    /// </summary>
    public void SaveTrainedMonInTutor()
    {
        CurrentUser.tutorial.isTrainedMon = true;
        Save(false);
    }

    #endregion

    #region PixelmonsDeck
    /// <summary>
    /// Maps stored artikul ids to pixelmon data in order. A null list gives an empty result, and
    /// each lookup result is added as returned.
    /// </summary>
    public List<PixelMonData> GetSavedPixelmonDeck()
    {
        List<PixelMonData> savedDeck = new List<PixelMonData>();
        List<int> pixelMonsArtikulId = CurrentUser.settings.savedPixelmonDeck;
        if (pixelMonsArtikulId != null)
        {
            for (int i = 0; i < pixelMonsArtikulId.Count; i++)
            {
                PixelMonData pixelMonsData = ArtikulController.Get.GetPixelMonDataByArtikulId(pixelMonsArtikulId[i]);
                savedDeck.Add(pixelMonsData);
            }
        }
        return savedDeck;
    }
    /// <summary>
    /// Copies the ids into a fresh list, so later changes to the caller's list do not reach the
    /// stored deck. Save raises USER_CHANGED, and USER_PIXELMONS_DECK_CHANGED follows only when
    /// needDispatch is true.
    /// </summary>
    public void SavePixelmonDeck(List<int> savedPixelmonDeck, bool needDispatch = false)
    {
        CurrentUser.settings.savedPixelmonDeck = new List<int>();
        CurrentUser.settings.savedPixelmonDeck.AddRange(savedPixelmonDeck);
        Save();
        if(needDispatch) Dispatch(EventType.USER_PIXELMONS_DECK_CHANGED);
    }

    public List<PixelMonData> GetAlreadySeenPixelmons()
    {
        List<PixelMonData> pixelMons = new List<PixelMonData>();
        List<int> pixelMonsArtikulId = CurrentUser.alreadySeenPixelmons;
        if (pixelMonsArtikulId != null)
        {
            for (int i = 0; i < pixelMonsArtikulId.Count; i++)
            {
                PixelMonData pixelMonsData = ArtikulController.Get.GetPixelMonDataByArtikulId(pixelMonsArtikulId[i]);
                pixelMons.Add(pixelMonsData);
            }
        }
        return pixelMons;
    }

    /// <summary>
    /// Records the id only if it is not yet listed and the user holds no item for it. The record is
    /// saved in every case.
    /// </summary>
    public void SaveSeenPixelmon(int seenPixelmonID)
    {
        if (CurrentUser.alreadySeenPixelmons == null)
        {
            CurrentUser.alreadySeenPixelmons = new List<int>();
        }
        if (!CurrentUser.alreadySeenPixelmons.Contains(seenPixelmonID))
        {
            if(UserArtikulController.Get.GetUserArtikulByArtikulId(seenPixelmonID) == null)
            {
                CurrentUser.alreadySeenPixelmons.Add(seenPixelmonID);
            }
        }
        Save();
    }
    #endregion


    #region Skins

    /// <summary>
    /// Picks the owned skin whose SkinData is flagged as default, otherwise the first owned skin.
    /// With no owned skins nothing changes.
    /// </summary>
    public void SetDefaultActiveSkin()
    {
        List<UserArtikul> userSkins = UserArtikulController.Get.GetUserArtikulsByArtikulType(ArtikulType.SKIN);
        if(userSkins.Count == 0) return;

        int targetUserArtikulId = userSkins[0].Id;
        for(int i = 0; i < userSkins.Count; ++i)
        {
            SkinData skinData = SkinStorageData.Get.GetObjectByKey(userSkins[i].artikulId);
            if (skinData != null && skinData.IsDefaultSkin)
            {
                targetUserArtikulId = userSkins[i].Id;
                break;
            }
        }
        SetActiveSkin(targetUserArtikulId);
    }


    /// <summary>
    /// Reads the first skin slot's artikul id, or 0 if there is none, without checking its active
    /// flag.
    /// </summary>
    public int GetCurrentActiveSkinId()
    {
        List<UserSlotData> skinSlots;
        GetListUserSlotDataByArtikulType(out skinSlots, ArtikulType.SKIN);

        if(skinSlots.Count == 0) return 0;
        return skinSlots[0].artikulid;
    }

    /// <summary>
    /// Takes a user artikul id. With no skin slot yet, the item is placed in a new active slot.
    /// Otherwise the first skin slot is rewritten to the new item and activated through
    /// SetActiveSlot, which rebuilds skills and saves. An unknown item or a zero amount leaves the
    /// slot unchanged and raises no USER_SKIN_CHANGED.
    /// </summary>
    public void SetActiveSkin(int userArtikulId)
    {
        List<UserSlotData> skinSlots;
        GetListUserSlotDataByArtikulType(out skinSlots, ArtikulType.SKIN);
        
        if(skinSlots.Count == 0)
        {
            SetUserArtikulInSlot(userArtikulId, true);
            Dispatch(EventType.USER_SKIN_CHANGED);
            return;
        }

        UserArtikul ua = UserArtikulController.Get.GetUserArtikul(userArtikulId);
        if (ua == null || ua.amount == 0) return;

        // Only the first skin slot is reused; any other skin slots are left as they are.
        UserSlotData userSlot = skinSlots[0];
        userSlot.artikulid = ua.artikulId;
        userSlot.userArtikulid = ua.Id;

        SetActiveSlot(ua.artikulId, true);

        Dispatch(EventType.USER_SKIN_CHANGED);
    }
    /// <summary>
    /// Returns null when no skin slot exists.
    /// </summary>
    public SkinData GetActiveSkin()
    {
        List<UserSlotData> skinSlots;
        GetListUserSlotDataByArtikulType(out skinSlots, ArtikulType.SKIN);
        if (skinSlots.Count == 0) return null;

        return SkinStorageData.Get.GetObjectByKey(skinSlots[0].artikulid);
    }
    #endregion
}
