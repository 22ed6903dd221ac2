/*
 * Assigns each of 94 types a fixed integer key and routes protobuf serialization and
 * deserialization by that key. The static constructor fills knownTypes with type-to-key pairs
 * numbered 0 to 93. Serialize and Deserialize are switches whose case labels are those same
 * numbers. Each case casts the untyped value to its type so that the matching typed Write or Read
 * overload is chosen at compile time. A key outside 0 to 93 goes to WriteRuntimeRecord or
 * ReadRuntimeRecord. The table and both switches must agree entry for entry, because a type whose
 * number differs between them would be cast to the wrong type.
 */
using System;
using System.Collections.Generic;

namespace engine.data
{
  public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Runs once before the class is first used, so the key table is filled before any Serialize or
    /// Deserialize call. If it throws, the class becomes unusable through
    /// TypeInitializationException. Listing a type twice causes this, since the dictionary
    /// initializer rejects the duplicate key with ArgumentException.
    /// </summary>
    static ProtobufSerializer()
    {
    // The capacity of 94 equals the entry count, keys 0 through 93, so the dictionary never has to
    // grow. Adding a type means raising this number and adding the same key as a case in both
    // switches. Keys are dense and start at zero. Example: typeof(global::MapData) maps to 31,
    // case 31 in Serialize casts to MapData, and case 31 in Deserialize reads a MapData. Entries 0
    // to 58 are listed in case-insensitive alphabetical order of their full names. From 59 on come
    // KeyValuePair types and the other types that Deserialize guards with a null check.
    knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(94)
    {
        {typeof(global::AppodealNetworkData), 0},
        {typeof(global::AppodealNetworkStorageData), 1},
        {typeof(global::ArtikulData), 2},
        {typeof(global::ArtikulStorageData), 3},
        {typeof(global::BonusData), 4},
        {typeof(global::BonusItemData), 5},
        {typeof(global::BonusOnMapData), 6},
        {typeof(global::BonusOnMapStorageData), 7},
        {typeof(global::BonusStorageData), 8},
        {typeof(global::ChestBuyStorageData), 9},
        {typeof(global::ChestOnMapData), 10},
        {typeof(global::ChestOnMapStorageData), 11},
        {typeof(global::ChestSpawnData), 12},
        {typeof(global::ChestSpawnPoint), 13},
        {typeof(global::CubeData), 14},
        {typeof(global::CubeStorageData), 15},
        {typeof(global::CupSettingsData), 16},
        {typeof(global::CupSettingsStorageData), 17},
        {typeof(global::engine.data.DataScheme), 18},
        {typeof(global::engine.data.DataSchemeFileInfo), 19},
        {typeof(global::engine.data.DictionaryProtoData), 20},
        {typeof(global::engine.data.SimpleTypeWrapObjectProtobuf), 21},
        {typeof(global::GroupChestSpawnPoint), 22},
        {typeof(global::KitData), 23},
        {typeof(global::KitStorageData), 24},
        {typeof(global::LevelData), 25},
        {typeof(global::LevelStorageData), 26},
        {typeof(global::LocalizationData), 27},
        {typeof(global::LocalizationStorageData), 28},
        {typeof(global::LureData), 29},
        {typeof(global::LureStorageData), 30},
        {typeof(global::MapData), 31},
        {typeof(global::MapRewardData), 32},
        {typeof(global::MapRewardStorageData), 33},
        {typeof(global::MapSettingsData), 34},
        {typeof(global::MapSettingsStorageData), 35},
        {typeof(global::MapStorageData), 36},
        {typeof(global::ModeSettingsData), 37},
        {typeof(global::ModeSettingsStorageData), 38},
        {typeof(global::NeedData), 39},
        {typeof(global::NPCData), 40},
        {typeof(global::NPCDataStorageData), 41},
        {typeof(global::PixelMonData), 42},
        {typeof(global::PixelMonStorageData), 43},
        {typeof(global::PlayerParamsSettingsStorageData), 44},
        {typeof(global::SettingsData), 45},
        {typeof(global::SkillData), 46},
        {typeof(global::TrainerData), 47},
        {typeof(global::TraineStorageData), 48},
        {typeof(global::User), 49},
        {typeof(global::UserArtikul), 50},
        {typeof(global::UserArtikulStorageData), 51},
        {typeof(global::UserData), 52},
        {typeof(global::UserLureData), 53},
        {typeof(global::UserLureStorageData), 54},
        {typeof(global::UserSettingsData), 55},
        {typeof(global::UserSlotData), 56},
        {typeof(global::UserStatsData), 57},
        {typeof(global::UserStorageData), 58},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::AppodealNetworkData>), 59},
        {typeof(global::ArtikulType), 60},
        {typeof(global::System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData>), 61},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::ArtikulData>), 62},
        {typeof(global::BonusItemType), 63},
        {typeof(global::MoneyType), 64},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::BonusOnMapData>), 65},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::BonusData>), 66},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::ChestSpawnData>), 67},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::ChestOnMapData>), 68},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::CubeData>), 69},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::CupSettingsData>), 70},
        {typeof(global::System.Collections.Generic.KeyValuePair<string, global::engine.data.SimpleTypeWrapObjectProtobuf>), 71},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::KitData>), 72},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::LevelData>), 73},
        {typeof(global::System.Collections.Generic.KeyValuePair<string, string>), 74},
        {typeof(global::System.Collections.Generic.KeyValuePair<string, global::LocalizationData>), 75},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::LureData>), 76},
        {typeof(global::MapData.ModeType), 77},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData>), 78},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData>), 79},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::MapData>), 80},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData>), 81},
        {typeof(global::NeedTypes), 82},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::NPCData>), 83},
        {typeof(global::RarityType), 84},
        {typeof(global::ElementType), 85},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::PixelMonData>), 86},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::SettingsData>), 87},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::TrainerData>), 88},
        {typeof(global::System.Collections.Generic.KeyValuePair<global::MoneyType, int>), 89},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::UserArtikul>), 90},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::UserLureData>), 91},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, global::UserData>), 92},
        {typeof(global::SkillId), 93},
    };
    }
    /// <summary>
    /// Writes value to dest under the key the table assigns to its type; nothing is returned and
    /// all output goes into dest. The cast in each case selects the typed Write overload. If key
    /// and value disagree, the cast throws InvalidCastException before anything is written. For the
    /// KeyValuePair cases the cast unboxes, so a null value there throws NullReferenceException.
    /// Example: key 80 with a boxed KeyValuePair&lt;int, MapData&gt; unboxes the pair and passes it
    /// to the Write overload for that pair type.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) { switch(key) {
        case 0: Write((global::AppodealNetworkData)value, dest); break;
        case 1: Write((global::AppodealNetworkStorageData)value, dest); break;
        case 2: Write((global::ArtikulData)value, dest); break;
        case 3: Write((global::ArtikulStorageData)value, dest); break;
        case 4: Write((global::BonusData)value, dest); break;
        case 5: Write((global::BonusItemData)value, dest); break;
        case 6: Write((global::BonusOnMapData)value, dest); break;
        case 7: Write((global::BonusOnMapStorageData)value, dest); break;
        case 8: Write((global::BonusStorageData)value, dest); break;
        case 9: Write((global::ChestBuyStorageData)value, dest); break;
        case 10: Write((global::ChestOnMapData)value, dest); break;
        case 11: Write((global::ChestOnMapStorageData)value, dest); break;
        case 12: Write((global::ChestSpawnData)value, dest); break;
        case 13: Write((global::ChestSpawnPoint)value, dest); break;
        case 14: Write((global::CubeData)value, dest); break;
        case 15: Write((global::CubeStorageData)value, dest); break;
        case 16: Write((global::CupSettingsData)value, dest); break;
        case 17: Write((global::CupSettingsStorageData)value, dest); break;
        // Keys 18 to 21 are types from engine.data, this serializer's own namespace. They sit
        // between CupSettingsStorageData and GroupChestSpawnPoint because the first 59 keys follow
        // case-insensitive alphabetical order of full names.
        case 18: Write((global::engine.data.DataScheme)value, dest); break;
        case 19: Write((global::engine.data.DataSchemeFileInfo)value, dest); break;
        case 20: Write((global::engine.data.DictionaryProtoData)value, dest); break;
        // SimpleTypeWrapObjectProtobuf on its own uses key 21. A string-keyed pair holding one
        // uses key 71, and that pair is dispatched as a whole, not through this case.
        case 21: Write((global::engine.data.SimpleTypeWrapObjectProtobuf)value, dest); break;
        case 22: Write((global::GroupChestSpawnPoint)value, dest); break;
        case 23: Write((global::KitData)value, dest); break;
        case 24: Write((global::KitStorageData)value, dest); break;
        case 25: Write((global::LevelData)value, dest); break;
        case 26: Write((global::LevelStorageData)value, dest); break;
        case 27: Write((global::LocalizationData)value, dest); break;
        case 28: Write((global::LocalizationStorageData)value, dest); break;
        case 29: Write((global::LureData)value, dest); break;
        case 30: Write((global::LureStorageData)value, dest); break;
        case 31: Write((global::MapData)value, dest); break;
        case 32: Write((global::MapRewardData)value, dest); break;
        case 33: Write((global::MapRewardStorageData)value, dest); break;
        case 34: Write((global::MapSettingsData)value, dest); break;
        case 35: Write((global::MapSettingsStorageData)value, dest); break;
        case 36: Write((global::MapStorageData)value, dest); break;
        case 37: Write((global::ModeSettingsData)value, dest); break;
        case 38: Write((global::ModeSettingsStorageData)value, dest); break;
        case 39: Write((global::NeedData)value, dest); break;
        case 40: Write((global::NPCData)value, dest); break;
        case 41: Write((global::NPCDataStorageData)value, dest); break;
        case 42: Write((global::PixelMonData)value, dest); break;
        case 43: Write((global::PixelMonStorageData)value, dest); break;
        case 44: Write((global::PlayerParamsSettingsStorageData)value, dest); break;
        case 45: Write((global::SettingsData)value, dest); break;
        case 46: Write((global::SkillData)value, dest); break;
        case 47: Write((global::TrainerData)value, dest); break;
        case 48: Write((global::TraineStorageData)value, dest); break;
        case 49: Write((global::User)value, dest); break;
        case 50: Write((global::UserArtikul)value, dest); break;
        case 51: Write((global::UserArtikulStorageData)value, dest); break;
        case 52: Write((global::UserData)value, dest); break;
        case 53: Write((global::UserLureData)value, dest); break;
        case 54: Write((global::UserLureStorageData)value, dest); break;
        case 55: Write((global::UserSettingsData)value, dest); break;
        case 56: Write((global::UserSlotData)value, dest); break;
        case 57: Write((global::UserStatsData)value, dest); break;
        case 58: Write((global::UserStorageData)value, dest); break;
        // From here on most entries are KeyValuePair instantiations, which are structs. The cast
        // unboxes, so value must be a boxed instance of exactly that pair type, or the unbox
        // throws.
        case 59: Write((global::System.Collections.Generic.KeyValuePair<int, global::AppodealNetworkData>)value, dest); break;
        case 60: Write((global::ArtikulType)value, dest); break;
        case 61: Write((global::System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData>)value, dest); break;
        case 62: Write((global::System.Collections.Generic.KeyValuePair<int, global::ArtikulData>)value, dest); break;
        case 63: Write((global::BonusItemType)value, dest); break;
        case 64: Write((global::MoneyType)value, dest); break;
        case 65: Write((global::System.Collections.Generic.KeyValuePair<int, global::BonusOnMapData>)value, dest); break;
        case 66: Write((global::System.Collections.Generic.KeyValuePair<int, global::BonusData>)value, dest); break;
        case 67: Write((global::System.Collections.Generic.KeyValuePair<int, global::ChestSpawnData>)value, dest); break;
        case 68: Write((global::System.Collections.Generic.KeyValuePair<int, global::ChestOnMapData>)value, dest); break;
        case 69: Write((global::System.Collections.Generic.KeyValuePair<int, global::CubeData>)value, dest); break;
        case 70: Write((global::System.Collections.Generic.KeyValuePair<int, global::CupSettingsData>)value, dest); break;
        case 71: Write((global::System.Collections.Generic.KeyValuePair<string, global::engine.data.SimpleTypeWrapObjectProtobuf>)value, dest); break;
        case 72: Write((global::System.Collections.Generic.KeyValuePair<int, global::KitData>)value, dest); break;
        case 73: Write((global::System.Collections.Generic.KeyValuePair<int, global::LevelData>)value, dest); break;
        // KeyValuePair<string, string> has its own key, separate from KeyValuePair<string,
        // LocalizationData> at 75. Pairs with different type arguments are different types and
        // never share a key.
        case 74: Write((global::System.Collections.Generic.KeyValuePair<string, string>)value, dest); break;
        case 75: Write((global::System.Collections.Generic.KeyValuePair<string, global::LocalizationData>)value, dest); break;
        case 76: Write((global::System.Collections.Generic.KeyValuePair<int, global::LureData>)value, dest); break;
        // MapData.ModeType is nested in MapData but has its own key, 77, separate from MapData's
        // 31.
        case 77: Write((global::MapData.ModeType)value, dest); break;
        case 78: Write((global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData>)value, dest); break;
        case 79: Write((global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData>)value, dest); break;
        case 80: Write((global::System.Collections.Generic.KeyValuePair<int, global::MapData>)value, dest); break;
        case 81: Write((global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData>)value, dest); break;
        case 82: Write((global::NeedTypes)value, dest); break;
        case 83: Write((global::System.Collections.Generic.KeyValuePair<int, global::NPCData>)value, dest); break;
        case 84: Write((global::RarityType)value, dest); break;
        case 85: Write((global::ElementType)value, dest); break;
        case 86: Write((global::System.Collections.Generic.KeyValuePair<int, global::PixelMonData>)value, dest); break;
        case 87: Write((global::System.Collections.Generic.KeyValuePair<int, global::SettingsData>)value, dest); break;
        case 88: Write((global::System.Collections.Generic.KeyValuePair<int, global::TrainerData>)value, dest); break;
        // This pair is keyed by MoneyType, which has its own entry at 64. The pair and its key
        // type are separate table entries with separate Write overloads.
        case 89: Write((global::System.Collections.Generic.KeyValuePair<global::MoneyType, int>)value, dest); break;
        case 90: Write((global::System.Collections.Generic.KeyValuePair<int, global::UserArtikul>)value, dest); break;
        case 91: Write((global::System.Collections.Generic.KeyValuePair<int, global::UserLureData>)value, dest); break;
        case 92: Write((global::System.Collections.Generic.KeyValuePair<int, global::UserData>)value, dest); break;
        // Key 93 is the last entry in the table. The capacity of 94 in the static constructor
        // counts keys 0 through 93, so a new type would take 94 here and in Deserialize.
        case 93: Write((global::SkillId)value, dest); break;
        // Keys past 93 are the records outside this model (ProtobufSerializer.OutsideModel.cs).
        default: WriteRuntimeRecord(value, dest); break;
    } }
    /// <summary>
    /// Reads one instance for key from source and returns it as object. value is an existing
    /// instance to read into, or null. Cases 0 to 58 pass the cast value straight to Read. Cases 59
    /// to 93 test for null first, because unboxing null to a struct such as KeyValuePair throws
    /// NullReferenceException. For those cases a null value is replaced by default(T), and Read
    /// starts from that. The typed result is boxed on return, so for the KeyValuePair cases the
    /// caller gets a new box rather than the object it passed in.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) { switch(key) {
        // A key that does not match value's runtime type makes this cast throw
        // InvalidCastException before source is touched. For cases 0 to 58 there is no null
        // branch, so value reaches the cast as given.
        case 0: return Read((global::AppodealNetworkData)value, source);
        case 1: return Read((global::AppodealNetworkStorageData)value, source);
        case 2: return Read((global::ArtikulData)value, source);
        case 3: return Read((global::ArtikulStorageData)value, source);
        case 4: return Read((global::BonusData)value, source);
        case 5: return Read((global::BonusItemData)value, source);
        case 6: return Read((global::BonusOnMapData)value, source);
        case 7: return Read((global::BonusOnMapStorageData)value, source);
        case 8: return Read((global::BonusStorageData)value, source);
        case 9: return Read((global::ChestBuyStorageData)value, source);
        case 10: return Read((global::ChestOnMapData)value, source);
        case 11: return Read((global::ChestOnMapStorageData)value, source);
        case 12: return Read((global::ChestSpawnData)value, source);
        case 13: return Read((global::ChestSpawnPoint)value, source);
        case 14: return Read((global::CubeData)value, source);
        case 15: return Read((global::CubeStorageData)value, source);
        case 16: return Read((global::CupSettingsData)value, source);
        case 17: return Read((global::CupSettingsStorageData)value, source);
        case 18: return Read((global::engine.data.DataScheme)value, source);
        case 19: return Read((global::engine.data.DataSchemeFileInfo)value, source);
        case 20: return Read((global::engine.data.DictionaryProtoData)value, source);
        // As in Serialize, a bare SimpleTypeWrapObjectProtobuf is read under key 21, while a pair
        // of string and SimpleTypeWrapObjectProtobuf is read as a whole under key 71.
        case 21: return Read((global::engine.data.SimpleTypeWrapObjectProtobuf)value, source);
        case 22: return Read((global::GroupChestSpawnPoint)value, source);
        case 23: return Read((global::KitData)value, source);
        case 24: return Read((global::KitStorageData)value, source);
        case 25: return Read((global::LevelData)value, source);
        case 26: return Read((global::LevelStorageData)value, source);
        case 27: return Read((global::LocalizationData)value, source);
        case 28: return Read((global::LocalizationStorageData)value, source);
        case 29: return Read((global::LureData)value, source);
        case 30: return Read((global::LureStorageData)value, source);
        case 31: return Read((global::MapData)value, source);
        case 32: return Read((global::MapRewardData)value, source);
        case 33: return Read((global::MapRewardStorageData)value, source);
        case 34: return Read((global::MapSettingsData)value, source);
        case 35: return Read((global::MapSettingsStorageData)value, source);
        case 36: return Read((global::MapStorageData)value, source);
        case 37: return Read((global::ModeSettingsData)value, source);
        case 38: return Read((global::ModeSettingsStorageData)value, source);
        case 39: return Read((global::NeedData)value, source);
        case 40: return Read((global::NPCData)value, source);
        case 41: return Read((global::NPCDataStorageData)value, source);
        case 42: return Read((global::PixelMonData)value, source);
        case 43: return Read((global::PixelMonStorageData)value, source);
        case 44: return Read((global::PlayerParamsSettingsStorageData)value, source);
        case 45: return Read((global::SettingsData)value, source);
        case 46: return Read((global::SkillData)value, source);
        case 47: return Read((global::TrainerData)value, source);
        case 48: return Read((global::TraineStorageData)value, source);
        case 49: return Read((global::User)value, source);
        case 50: return Read((global::UserArtikul)value, source);
        case 51: return Read((global::UserArtikulStorageData)value, source);
        case 52: return Read((global::UserData)value, source);
        case 53: return Read((global::UserLureData)value, source);
        case 54: return Read((global::UserLureStorageData)value, source);
        case 55: return Read((global::UserSettingsData)value, source);
        case 56: return Read((global::UserSlotData)value, source);
        case 57: return Read((global::UserStatsData)value, source);
        case 58: return Read((global::UserStorageData)value, source);
        // Worked case: Deserialize(59, null, source) takes the else branch and calls Read with
        // default(KeyValuePair<int, AppodealNetworkData>), whose Key is 0 and whose Value is null.
        // A non-null value must be a boxed KeyValuePair<int, AppodealNetworkData>, or the unbox
        // throws InvalidCastException.
        case 59: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::AppodealNetworkData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::AppodealNetworkData>), source);
        // ArtikulType gets the same null guard as the KeyValuePair cases. With a null value, Read
        // starts from default(ArtikulType) instead of attempting an unbox of null.
        case 60: if(value != null) return Read((global::ArtikulType)value, source); else return Read(default(global::ArtikulType), source);
        case 61: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData>), source);
        case 62: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::ArtikulData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::ArtikulData>), source);
        case 63: if(value != null) return Read((global::BonusItemType)value, source); else return Read(default(global::BonusItemType), source);
        case 64: if(value != null) return Read((global::MoneyType)value, source); else return Read(default(global::MoneyType), source);
        case 65: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::BonusOnMapData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::BonusOnMapData>), source);
        case 66: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::BonusData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::BonusData>), source);
        case 67: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::ChestSpawnData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::ChestSpawnData>), source);
        case 68: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::ChestOnMapData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::ChestOnMapData>), source);
        case 69: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::CubeData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::CubeData>), source);
        case 70: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::CupSettingsData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::CupSettingsData>), source);
        case 71: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<string, global::engine.data.SimpleTypeWrapObjectProtobuf>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<string, global::engine.data.SimpleTypeWrapObjectProtobuf>), source);
        case 72: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::KitData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::KitData>), source);
        case 73: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::LevelData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::LevelData>), source);
        case 74: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<string, string>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<string, string>), source);
        case 75: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<string, global::LocalizationData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<string, global::LocalizationData>), source);
        case 76: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::LureData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::LureData>), source);
        // The nested MapData.ModeType reads under key 77 and MapData under 31. Passing one key
        // with the other type's value fails at the cast.
        case 77: if(value != null) return Read((global::MapData.ModeType)value, source); else return Read(default(global::MapData.ModeType), source);
        case 78: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData>), source);
        case 79: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData>), source);
        case 80: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::MapData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::MapData>), source);
        case 81: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData>), source);
        case 82: if(value != null) return Read((global::NeedTypes)value, source); else return Read(default(global::NeedTypes), source);
        case 83: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::NPCData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::NPCData>), source);
        case 84: if(value != null) return Read((global::RarityType)value, source); else return Read(default(global::RarityType), source);
        case 85: if(value != null) return Read((global::ElementType)value, source); else return Read(default(global::ElementType), source);
        case 86: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::PixelMonData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::PixelMonData>), source);
        case 87: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::SettingsData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::SettingsData>), source);
        case 88: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::TrainerData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::TrainerData>), source);
        // For a null value the starting pair is default(KeyValuePair<MoneyType, int>): Key is the
        // default MoneyType and Value is 0. Read then fills it from source, and the result is
        // boxed on return.
        case 89: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<global::MoneyType, int>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<global::MoneyType, int>), source);
        case 90: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::UserArtikul>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::UserArtikul>), source);
        case 91: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::UserLureData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::UserLureData>), source);
        case 92: if(value != null) return Read((global::System.Collections.Generic.KeyValuePair<int, global::UserData>)value, source); else return Read(default(global::System.Collections.Generic.KeyValuePair<int, global::UserData>), source);
        // Key 93 closes the table, and any other key falls to ReadRuntimeRecord. That method also
        // receives the key, whereas WriteRuntimeRecord in Serialize is given only value and dest.
        case 93: if(value != null) return Read((global::SkillId)value, source); else return Read(default(global::SkillId), source);
        // Keys past 93 are the records outside this model (ProtobufSerializer.OutsideModel.cs).
        default: return ReadRuntimeRecord(key, value, source);
    } }
  }
}
