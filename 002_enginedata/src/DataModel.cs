// The records that engine.data.ProtobufSerializer writes and reads (global namespace), with the
// members the serializer uses; the field numbers live in the serializer. Defaults are 0/null, since
// a field left out on the wire keeps the constructor's value; the serializer creates a missing list
// or dictionary itself.
using System.Collections.Generic;
using engine.data;

#region Reference data

public class AppodealNetworkData
{
    public int id;
    public string tag;
    public bool isDisabled;
}

public class ArtikulData
{
    public int id;
    public ArtikulType artikulType;
    public string title;
    public string description;
    public int maxCount;
    public List<NeedData> needs;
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
    public List<BonusItemData> items;
}

public class BonusItemData
{
    public BonusItemType type;
    public int artikulId;
    public MoneyType moneyType;
    public int bonusId;
    public int skillId;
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
    public enum ModeType
    {
        CLASSIC_RACE = 0
    }

    public int id;
    public int mapDataSettingID;
    public int modeDataSettingID;
    public ModeType modeType;
    public List<int> rewardIDs;
    public List<int> botIDs;
    public List<GroupChestSpawnPoint> groupsChestSpawnPoint;
    public int limitNPCs;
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
}

public class UserArtikul
{
    public int Id;
    public int artikulId;
    public int amount;
    public double cTime;
    public bool used;
}

public class UserData
{
    public int Id;
    public User user;
    public Dictionary<SkillId, SkillData> skillStorage;
    public List<UserSlotData> slotStorage;
    public UserSettingsData settings;
    public UserStatsData stats;
    public List<UserLureData> activeLureStorage;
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
