// The records that engine.data.ProtobufSerializer writes and reads (global namespace), with the
// members the serializer uses; the field numbers live in the serializer. Defaults are 0/null, since
// a field left out on the wire keeps the constructor's value; the serializer creates a missing list
// or dictionary itself.
using System.Collections.Generic;
using engine.data;
using ProtoBuf;

#region Reference data

/// <summary>
/// Each network is kept under its own id together with a tag, and isDisabled is stored as given; no
/// code in this file reads it.
/// </summary>
public class AppodealNetworkData
{
    public int id;
    public string tag;
    public bool isDisabled;
}

/// <summary>
/// A reference entry carries its own NeedData list and its skill set, so one lookup gives the whole
/// entry; CatchResultWindow uses such an artikul id to find creature data and the user's count.
/// </summary>
public class ArtikulData
{
    public int id;
    public ArtikulType artikulType;
    public string title;
    public string description;
    public int maxCount;
    public List<NeedData> needs;
    /// <summary>
    /// At most one SkillData per SkillId, the same dictionary shape as UserData.skillStorage and
    /// its two cached sets.
    /// </summary>
    public Dictionary<SkillId, SkillData> skills;
    public string imagePath;
}

public class BonusData
{
    public int id;
    public string title;
    public int minAmount;
    public int maxAmount;
    public List<NeedData> needs;
    /// <summary>
    /// Each BonusItemData carries its own needs list, so an item can have conditions beyond the
    /// bonus-wide list above.
    /// </summary>
    public List<BonusItemData> items;
}

public class BonusItemData
{
    /// <summary>
    /// The item has type, artikulId, moneyType, bonusId and skillId side by side; nothing in this
    /// record ties which of them applies to the type.
    /// </summary>
    public BonusItemType type;
    public int artikulId;
    public MoneyType moneyType;
    public int bonusId;
    public int skillId;
    /// <summary>
    /// This pair, like the other min/max pairs in this file, is stored as given; no code here
    /// checks that min does not exceed max.
    /// </summary>
    public int minAmount;
    public int maxAmount;
    public int weight;
    public int prob;
    public List<NeedData> needs;
}

public class BonusOnMapData
{
    public int id;
    public string prefabName;
    public float lifeTime;
    public int artikulId;
}

public class ChestOnMapData
{
    public int id;
    public string prefabName;
    public int bonusId;
}

public class ChestSpawnData
{
    public int chance;
    public int chestOnMapId;
}

public class ChestSpawnPoint
{
    public string prefab_name;
    public List<int> chest_spawn_ids;
    public int delay;
}

public class GroupChestSpawnPoint
{
    public int min_chest_count;
    public int max_chest_count;
    /// <summary>
    /// Spawn points nest inside a group, and MapData.groupsChestSpawnPoint lists the groups, so one
    /// map record carries its whole chest layout.
    /// </summary>
    public List<ChestSpawnPoint> list_spawn_point;
    public string group_tag;
}

public class CubeData
{
    public int id;
    public string prefabName;
}

public class CupSettingsData
{
    public int MaxCnt;
    public int ButtonWinMin;
    public int ButtonWinMax;
    public int MapWinMin;
    public int MapWinMax;
    public int ButtonLoseMin;
    public int ButtonLoseMax;
    public int MapLoseMin;
    public int MapLoseMax;
}

public class KitData
{
    public int id;
    public int bonusId;
    public MoneyType moneyType;
    public int moneyCount;
    public int order;
    public bool isPremium;
}

public class LevelData
{
    public int level;
    public int expToNextLevel;
    public float HPonLevel;
    public bool isCapLevel;
}

public class LocalizationData
{
    /// <summary>
    /// A whole term map sits in each entry, and LocalizationStorageData is keyed by string rather
    /// than int.
    /// </summary>
    public Dictionary<string, string> termData;
}

public class LureData
{
    public int id;
    public string title;
    public int lureBonusId;
    public int lifeTime;
    public int lureRemoveDistance;
    public string prefabName;
    public int minCoolDown;
    public int maxCoolDown;
    public int maxMonAtLure;
}

public class MapData
{
    /// <summary>
    /// CLASSIC_RACE is the only value, and as 0 it is also the field's default, so a map whose
    /// modeType was never set, or was left off the wire, reads as this mode.
    /// </summary>
    public enum ModeType
    {
        CLASSIC_RACE = 0
    }

    public int id;
    public int mapDataSettingID;
    public int modeDataSettingID;
    public ModeType modeType;
    /// <summary>
    /// Only the ids above and below are saved; mapData, modeSettings, mapRewards and botListData
    /// have no initializer and are not read, so they are null on a freshly read MapData until they
    /// are linked.
    /// </summary>
    public List<int> rewardIDs;
    public List<int> botIDs;
    public List<GroupChestSpawnPoint> groupsChestSpawnPoint;
    public int limitNPCs;

    // Not saved: the records the ids point at, linked by MapDataController.SetInnerLinks.
    public MapSettingsData mapData;
    public ModeSettingsData modeSettings;
    public List<MapRewardData> mapRewards;
    public List<NPCData> botListData;
}

public class MapRewardData
{
    public float finishRaceTime;
    public int bonusId;
    public int extraBonusId;
}

public class MapSettingsData
{
    public string title;
    public string sceneName;
}

public class ModeSettingsData
{
    public int limitTime;
    public int limitStartTime;
    public int limitPlayers;
}

public class NPCData
{
    public int id;
    public string prefabName;
}

public class NeedData
{
    public NeedTypes type;
    public int levelMin;
    public int levelMax;
    public double fromDateTime;
    public double toDateTime;
    public double fromRegTime;
    public double toRegTime;
    public bool payFlag;
    public int artikulId;
    public int count;
}

public class PixelMonData
{
    public int id;
    public string prefabName;
    public string title;
    public float catchChance;
    public float runAwayChance;
    public float lifeTimeOnMap;
    public RarityType rarityType;
    public int hp;
    public int damage;
    public ElementType ElementType;
    public string iconName;
    // Extension fields 12 and 13 (ProtobufSerializer.OutsideModel.cs).
    public int escapeChance;
    /// <summary>
    /// Each level is its own field-13 record, read back appended in wire order. A null entry is
    /// dropped on write. The list is created on the first level read, so a creature saved with no
    /// levels keeps whatever list it started with.
    /// </summary>
    public List<PixelmonLevelData> levels;
}

public class SettingsData
{
    public int StartBonusID;
    public int SpawnMonsBonusID;
    public int CubesCntForAds;
    public int BotPixelMonBonusID;
    public int TrainerBonusID;
    public int FightBonusID;
    public int SpawnMonsSmallBonusID;
    public int TrainerSmallBonusID;
    public int CubesCntForAdPoint;
    public int SpawnMonsTrashBonusID;
    public int FirstSpawnMonsBonusID;
    public int PixelmonsCnt;
    public int LureBonusForADS;
    // Extension fields 14 to 22.
    public int BankBonusForADS;
    public int ShopBonusForADS;
    public int ShopVersion;
    public int SpawnGameBonusID;
    public int SpawnGameSmallBonusID;
    public int StartBonusSkinsID;
    public int StartBonusConsumeAstralDoubleID;
    public int FirstCatchPokemonByTypeBonusID;
    public int OtherCatchPokemonByTypeBonusID;
}

public class SkillData
{
    public int intValSum;
    public int intValMult;
    public float floatValSum;
    public float floatValMult;
    public string strVal;
    public List<NeedData> needs;
    public string title;
}

public class TrainerData
{
    public int id;
    public string prefabName;
    public string title;
    public float lifeTimeOnMap;
}

#endregion

#region User data

public class User
{
    public string nick;
    public double timeRegistered;
    public int level;
    public int exp;
    public float expPersent;
    // Created here: UserController.FirstInit sets money[...] right after new User().
    public Dictionary<MoneyType, int> money = new Dictionary<MoneyType, int>();
    public bool isPayment;
    public int cups;
    // Extension fields 9 and 10.
    public int league;
    public bool blocked;
}

public class UserArtikul
{
    public int Id;
    public int artikulId;
    public int amount;
    public double cTime;
    public bool used;
    // Extension fields 6 to 8: durability pool or creature HP, new flag, level.
    public int hp;
    public bool isNew;
    /// <summary>
    /// A zero hp or level and a false isNew are not written at all, so they read back as the
    /// defaults.
    /// </summary>
    public int level;
}

public class UserData
{
    public int Id;
    public User user;
    public Dictionary<SkillId, SkillData> skillStorage;
    public List<UserSlotData> slotStorage;
    // Created here for a new record (UserController.FirstInit fills it); Read skips the constructor.
    public UserSettingsData settings = new UserSettingsData();
    public UserStatsData stats;
    public List<UserLureData> activeLureStorage;
    // Extension fields 8 and 9.
    public List<int> alreadySeenPixelmons;
    /// <summary>
    /// Written as a nested [ProtoContract] record under field 9. A null tutorial writes nothing, so
    /// such a save reads back with the field unset.
    /// </summary>
    public UserTutorialData tutorial;

    // Not saved: the skills in force, rebuilt by UserController, and the previous set.
    public Dictionary<SkillId, SkillData> CachedSkills;
    public Dictionary<SkillId, SkillData> CachedSkillsTemp;

    /// <summary>
    /// Replaces both sets with new empty dictionaries and drops whatever they held. Neither field
    /// has an initializer or is saved, so both stay null until the first call.
    /// </summary>
    public void InitCacheSkills()
    {
        CachedSkills = new Dictionary<SkillId, SkillData>();
        CachedSkillsTemp = new Dictionary<SkillId, SkillData>();
    }
}

public class UserLureData
{
    public int Id;
    public int artikulId;
    public double cTime;
    public double latitude;
    public double longitude;
}

public class UserSettingsData
{
    public bool activeAR;
    public bool firstInitSpawn;
    public bool notifInitSpawn;
    public List<int> savedPixelmonDeck;
    public bool musicOn;
    public bool soundOn;
    public int screenshotCounter;
    // Extension fields 8 and 9.
    public int shopSeenVersion;
    /// <summary>
    /// Saved as its int value under field 9; the enum's 0 value is not written, and a save without
    /// the field reads back as 0.
    /// </summary>
    public engine.unity.JoisticPosition joistickPosition;
}

public class UserSlotData
{
    public int userArtikulid;
    public int artikulid;
    public bool isActive;
    public int ammoInClip;
    public int totalAmmoCount;
}

public class UserStatsData
{
    public int adsShown;
    public int pokemonsCaught;
    public int trainersFight;
    public int metersWalked;
    // Extension fields 5 to 10.
    public int tryPokemonsCaught;
    /// <summary>
    /// These counts are written only when non-zero and the three flags below only when true, so a
    /// fresh record adds no bytes for fields 5 to 10.
    /// </summary>
    public int pokemonTrained;
    public int fightsWin;
    public bool firstShowGameMap;
    public bool firstShowTraining;
    public bool firstDeckShow;
}

#endregion

#region Storage tables

// One table each, keyed as the serializer writes them; Data is StorageData's.
public partial class AppodealNetworkStorageData : StorageData<int, AppodealNetworkData> { }
public partial class ArtikulStorageData : StorageData<int, ArtikulData> { }
public partial class BonusOnMapStorageData : StorageData<int, BonusOnMapData> { }
public partial class BonusStorageData : StorageData<int, BonusData> { }
public partial class ChestBuyStorageData : StorageData<int, ChestSpawnData> { }
public partial class ChestOnMapStorageData : StorageData<int, ChestOnMapData> { }
public partial class CubeStorageData : StorageData<int, CubeData> { }
public partial class CupSettingsStorageData : StorageData<int, CupSettingsData> { }
public partial class KitStorageData : StorageData<int, KitData> { }
public partial class LevelStorageData : StorageData<int, LevelData> { }
public partial class LocalizationStorageData : StorageData<string, LocalizationData> { }
public partial class LureStorageData : StorageData<int, LureData> { }
public partial class MapRewardStorageData : StorageData<int, MapRewardData> { }
public partial class MapSettingsStorageData : StorageData<int, MapSettingsData> { }
public partial class MapStorageData : StorageData<int, MapData> { }
public partial class ModeSettingsStorageData : StorageData<int, ModeSettingsData> { }
public partial class NPCDataStorageData : StorageData<int, NPCData> { }
public partial class PixelMonStorageData : StorageData<int, PixelMonData> { }
public partial class PlayerParamsSettingsStorageData : StorageData<int, SettingsData> { }
public partial class TraineStorageData : StorageData<int, TrainerData> { }
public partial class UserArtikulStorageData : UserLocalStorageData<UserArtikul> { }
public partial class UserLureStorageData : UserLocalStorageData<UserLureData> { }
public partial class UserStorageData : UserLocalStorageData<UserData> { }

#endregion

#region Records outside the generated model

// Not in the generated model: ProtobufSerializer.OutsideModel.cs writes their bodies from these
// attributes, through the same serializer.

[ProtoContract]
public class PixelmonLevelData
{
    /// <summary>
    /// The ProtoMember numbers are the field numbers RuntimeModel writes. A member left at 0 is not
    /// written, and renumbering a member would read saved data into a different member.
    /// </summary>
    [ProtoMember(1)] public int level;
    [ProtoMember(2)] public int hp;
    [ProtoMember(3)] public int monCount;
    [ProtoMember(4)] public int combatPower;
    [ProtoMember(5)] public int essentialCount;
}

/// <summary>
/// Its [ProtoContract] lets GetRuntimeKey give it a key from 1000 up, which is how UserData field 9
/// nests it as a record.
/// </summary>
[ProtoContract]
public class UserTutorialData
{
    /// <summary>
    /// Created at construction, so a new tutorial record starts with an empty list rather than
    /// null; the list keeps steps in order and does not prevent duplicates.
    /// </summary>
    [ProtoMember(1)] public List<string> completeSteps = new List<string>();
    [ProtoMember(2)] public bool isAstralTwinUsed;
    [ProtoMember(3)] public bool isAstralTwinComplete;
    [ProtoMember(4)] public bool isTrainedMon;
}

/// <summary>
/// A league: the cups it spans, the creature levels met in it and what a win or a loss brings.
/// </summary>
[ProtoContract]
public class LeagueData
{
    /// <summary>
    /// As the value of an int-keyed table, a league entry also travels as KeyValuePair&lt;int,
    /// LeagueData&gt;, which GetRuntimeKey registers under a key separate from LeagueData itself.
    /// </summary>
    [ProtoMember(1)] public int leagueNumber;
    [ProtoMember(2)] public string title;
    [ProtoMember(3)] public int needCupsMin;
    [ProtoMember(4)] public int needCupsMax;
    [ProtoMember(5)] public int commonMonLevelMin;
    [ProtoMember(6)] public int commonMonLevelMax;
    [ProtoMember(7)] public int rareMonLevelMin;
    [ProtoMember(8)] public int rareMonLevelMax;
    [ProtoMember(9)] public int epicMonLevelMin;
    [ProtoMember(10)] public int epicMonLevelMax;
    [ProtoMember(11)] public int winMapBonusId;
    [ProtoMember(12)] public int winPvpBonusId;
    [ProtoMember(13)] public int winCupsMin;
    [ProtoMember(14)] public int winCupsMax;
    [ProtoMember(15)] public int loseCupsMin;
    [ProtoMember(16)] public int loseCupsMax;
}

/// <summary>
/// A tool (the pick): each unit holds durability hits.
/// </summary>
[ProtoContract]
public class InstrumentForGameData
{
    [ProtoMember(1)] public int id;
    [ProtoMember(2)] public int durability;
}

[ProtoContract]
public class SkinData
{
    [ProtoMember(1)] public int id;
    [ProtoMember(2)] public string skinName;
    [ProtoMember(3)] public bool useHat;
    [ProtoMember(4)] public bool IsDefaultSkin;
}

/// <summary>
/// A catch bonus for a throw released while the circle's scale (0..100) is in [scaleMin, scaleMax].
/// </summary>
[ProtoContract]
public class CatchChanceModifierData
{
    [ProtoMember(1)] public int id;
    [ProtoMember(2)] public int chance;
    [ProtoMember(3)] public string text;
    /// <summary>
    /// Plain ints; the 0..100 scale is not enforced in this record.
    /// </summary>
    [ProtoMember(4)] public int scaleMin;
    [ProtoMember(5)] public int scaleMax;
    [ProtoMember(6)] public bool rotate;
}

/// <summary>
/// A bank position: the store product (key) and the money it buys.
/// </summary>
[ProtoContract]
public class BankData
{
    /// <summary>
    /// A string, matching the string key type of BankStorageData, unlike the int keys of the other
    /// reference tables.
    /// </summary>
    [ProtoMember(1)] public string key;
    [ProtoMember(2)] public MoneyType moneyType;
    [ProtoMember(3)] public int moneyCount;
}

[ProtoContract]
public class GoldBarData
{
    [ProtoMember(1)] public int num;
    [ProtoMember(2)] public int durabilityMin;
    [ProtoMember(3)] public int durabilityMax;
    [ProtoMember(4)] public int bonusId;
}

/// <summary>
/// A mini game on the map (the gold bars), by artikul id.
/// </summary>
[ProtoContract]
public class MiniGameData
{
    [ProtoMember(1)] public int id;
    [ProtoMember(2)] public string prefab;
    [ProtoMember(3)] public string mapPrefab;
    [ProtoMember(4)] public int winBonusId;
    /// <summary>
    /// Created at construction, so a new MiniGameData starts with an empty bars list; each bar is a
    /// nested [ProtoContract] record under member 5.
    /// </summary>
    [ProtoMember(5)] public List<GoldBarData> bars = new List<GoldBarData>();
}

/// <summary>
/// The bait consumable: spent on a throw, it adds its chance to the catch.
/// </summary>
[ProtoContract]
public class BaitData
{
    [ProtoMember(1)] public int id;
    [ProtoMember(2)] public int chance;
}

[ProtoContract]
public class AstralTwinData
{
    [ProtoMember(1)] public int id;
}

/// <summary>
/// A save-data patch applied to this user.
/// </summary>
[ProtoContract]
public class UserPatchesData
{
    [ProtoMember(1)] public int Id;
    [ProtoMember(2)] public int patchId;
}

/// <summary>
/// One in-app purchase answer, with what it bought and whether it was reported.
/// </summary>
[ProtoContract]
public class UserPaymentsData
{
    /// <summary>
    /// Every member is a plain value, so the whole record goes through RuntimeModel as one flat
    /// message; the bool members, such as 15 to 17, are written only when true.
    /// </summary>
    [ProtoMember(1)] public int Id;
    [ProtoMember(2)] public string transactionId;
    [ProtoMember(3)] public bool isSuccess;
    [ProtoMember(4)] public int responceCode;
    [ProtoMember(5)] public string productId;
    [ProtoMember(6)] public string displayName;
    [ProtoMember(7)] public string localizedPrice;
    [ProtoMember(8)] public string currencyCode;
    [ProtoMember(9)] public string actualPrice;
    [ProtoMember(10)] public string clientVersion;
    [ProtoMember(11)] public string deployVersion;
    [ProtoMember(12)] public double time;
    [ProtoMember(13)] public MoneyType moneyType;
    [ProtoMember(14)] public int moneyAmount;
    [ProtoMember(15)] public bool isCheatDetected;
    [ProtoMember(16)] public bool isSentToServer;
    [ProtoMember(17)] public bool isSentToFlurry;
}

public partial class LeagueStorageData : StorageData<int, LeagueData> { }
public partial class InstrumentForGameStorageData : StorageData<int, InstrumentForGameData> { }
public partial class SkinStorageData : StorageData<int, SkinData> { }
public partial class CatchChanceModifierStorageData : StorageData<int, CatchChanceModifierData> { }
public partial class BankStorageData : StorageData<string, BankData> { }
public partial class MiniGameStorageData : StorageData<int, MiniGameData> { }
public partial class BaitStorageData : StorageData<int, BaitData> { }
public partial class AstralTwinStorageData : StorageData<int, AstralTwinData> { }
public partial class UserPatchesStorageData : UserLocalStorageData<UserPatchesData> { }
public partial class UserPaymentsStorageData : UserLocalStorageData<UserPaymentsData> { }

#endregion
