/*
 * Reads and writes need, NPC, creature and settings records in the protobuf wire format through
 * protobuf-net's ProtoReader and ProtoWriter, with one field number per member. Each Read loops
 * over field headers until ReadFieldHeader returns zero. It creates its target the first time any
 * field arrives and registers it with NoteObject, and if no field arrived it still returns a fresh
 * default instance. Most writers leave out default values, so a reader keeps whatever the new
 * object already holds for those members. The three storage types hold a dictionary that goes out
 * as repeated length-delimited entries on field 1, and the KeyValuePair overloads of Read and
 * Write handle each entry.
 */
namespace engine.data
{
  using ProtoBuf;
  using ProtoBuf.Meta;
  using System;
  using System.Collections.Generic;

  public sealed partial class ProtobufSerializer : TypeModel
  {
    /// <summary>
    /// Fills a NeedData from the current message or sub-item, matching fields 1 to 10 by number, so
    /// the order in which fields arrive does not matter. If value is passed in non-null, fields are
    /// written onto that object and members absent from the stream keep their current values.
    /// </summary>
    private static NeedData Read(NeedData value, ProtoReader source)
    {
      // Declared outside the loop, so it holds the last decoded type between field 1 occurrences;
      // it starts at the enum's zero value.
      NeedTypes needTypes = new NeedTypes();
      int fieldNumber;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        if (fieldNumber == 1)
        {
          // Creating the object inside each branch rather than up front means a caller-supplied
          // instance is reused, and NoteObject runs exactly once for a new one, before any member
          // is set.
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          int rawType = source.ReadInt32();
          // Wire values map one-to-one to NeedTypes, for example 6 becomes TIER; a value outside 0
          // to 7, such as 8, goes to ThrowEnumException instead of being stored.
          switch (rawType)
          {
            case 0:
              needTypes = NeedTypes.LEVEL;
              break;
            case 1:
              needTypes = NeedTypes.SKILL;
              break;
            case 2:
              needTypes = NeedTypes.ARTIKUL;
              break;
            case 3:
              needTypes = NeedTypes.DATA;
              break;
            case 4:
              needTypes = NeedTypes.PAYMENT_USER;
              break;
            case 5:
              needTypes = NeedTypes.DATA_REGISTRATION;
              break;
            case 6:
              needTypes = NeedTypes.TIER;
              break;
            case 7:
              needTypes = NeedTypes.BLOCK_ARTIKUL;
              break;
            default:
              source.ThrowEnumException(typeof (NeedTypes), rawType);
              break;
          }
          value.type = needTypes;
        }
        else if (fieldNumber == 2)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          int levelMin = source.ReadInt32();
          value.levelMin = levelMin;
        }
        else if (fieldNumber == 3)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          int levelMax = source.ReadInt32();
          value.levelMax = levelMax;
        }
        else if (fieldNumber == 4)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          // Fields 4 to 7 are read as 64-bit doubles and field 8 as a boolean; each read must
          // match the wire type the writer used for that number.
          value.fromDateTime = source.ReadDouble();
        }
        else if (fieldNumber == 5)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          value.toDateTime = source.ReadDouble();
        }
        else if (fieldNumber == 6)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          value.fromRegTime = source.ReadDouble();
        }
        else if (fieldNumber == 7)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          value.toRegTime = source.ReadDouble();
        }
        else if (fieldNumber == 8)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          value.payFlag = source.ReadBoolean();
        }
        else if (fieldNumber == 9)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          value.artikulId = source.ReadInt32();
        }
        else if (fieldNumber == 10)
        {
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          value.count = source.ReadInt32();
        }
        else
        {
          // An unrecognised field number still causes the object to be created, and SkipField then
          // discards its payload, so a message holding only unknown fields yields a default
          // NeedData.
          if (value == null)
          {
            value = new NeedData();
            ProtoReader.NoteObject(value, source);
          }
          source.SkipField();
        }
      }
      // Reached when the stream held no fields at all; callers always get a non-null result.
      if (value == null)
      {
        value = new NeedData();
        ProtoReader.NoteObject(value, source);
      }
      return value;
    }

    /// <summary>
    /// Writes NPCData as field 1 (id) and field 2 (prefabName).
    /// </summary>
    private static void Write(NPCData value, ProtoWriter dest)
    {
      // Only the exact NPCData type is accepted, because this method lists only that type's
      // members and a subtype's extra data would be lost silently.
      if (value.GetType() != typeof (NPCData))
        ThrowUnexpectedSubtype(typeof (NPCData), value.GetType());
      int id = value.id;
      // An id of 0 is not written; on reading, the id then stays at whatever the new or passed-in
      // object holds.
      if (id != 0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(id, dest);
      }
      string prefabName = value.prefabName;
      // Returning here only skips field 2, because nothing else is written after it.
      if (prefabName == null)
        return;
      ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
      ProtoWriter.WriteString(prefabName, dest);
    }

    private static NPCData Read(NPCData value, ProtoReader source)
    {
      int fieldNumber;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        if (fieldNumber == 1)
        {
          if (value == null)
          {
            value = new NPCData();
            ProtoReader.NoteObject(value, source);
          }
          int id = source.ReadInt32();
          value.id = id;
        }
        else if (fieldNumber == 2)
        {
          if (value == null)
          {
            value = new NPCData();
            ProtoReader.NoteObject(value, source);
          }
          string prefabName = source.ReadString();
          // The null check keeps an existing prefabName if the reader returns null.
          if (prefabName != null)
            value.prefabName = prefabName;
        }
        else
        {
          if (value == null)
          {
            value = new NPCData();
            ProtoReader.NoteObject(value, source);
          }
          source.SkipField();
        }
      }
      if (value == null)
      {
        value = new NPCData();
        ProtoReader.NoteObject(value, source);
      }
      return value;
    }

    /// <summary>
    /// Writes each dictionary entry as its own field-1 record; a null dictionary writes nothing,
    /// and an empty one also writes nothing, so both read back the same way.
    /// </summary>
    private static void Write(NPCDataStorageData value, ProtoWriter dest)
    {
      Dictionary<int, NPCData> data = value.Data;
      if (data == null)
        return;
      Dictionary<int, NPCData> dictionary = data;
      // With three entries the output holds three field-1 records, each carrying one key and value
      // encoded by the KeyValuePair overload of Write.
      foreach (KeyValuePair<int, NPCData> keyValuePair in dictionary)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        // StartSubItem with WireType.String makes each entry length-delimited; EndSubItem must be
        // paired with the same token to close that length.
        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
        Write(keyValuePair, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }

    /// <summary>
    /// Rebuilds the NPC dictionary from repeated field-1 entries, adding them to an existing
    /// dictionary when the object already has one.
    /// </summary>
    private static NPCDataStorageData Read(NPCDataStorageData value, ProtoReader source)
    {
      int fieldNumber;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        if (fieldNumber == 1)
        {
          if (value == null)
          {
            value = new NPCDataStorageData();
            ProtoReader.NoteObject(value, source);
          }
          // If Data already holds a dictionary, new entries are added into it in place rather than
          // replacing it.
          Dictionary<int, NPCData> dictionary = value.Data;
          Dictionary<int, NPCData> oldDictionary = dictionary;
          // oldDictionary keeps the original reference, so the code can later tell whether a new
          // dictionary was made.
          if (dictionary == null)
            dictionary = new Dictionary<int, NPCData>();
          // Saved so the loop below consumes only further headers with this same number.
          int field = source.FieldNumber;
          // Reads a run of consecutive field-1 entries in one pass; TryReadFieldHeader stops at
          // the first different field, which then goes back to the outer loop.
          do
          {
            KeyValuePair<int, NPCData> empty = new KeyValuePair<int, NPCData>();
            SubItemToken token = ProtoReader.StartSubItem(source);
            KeyValuePair<int, NPCData> pair = Read(empty, source);
            ProtoReader.EndSubItem(token, source);
            // Dictionary.Add throws ArgumentException on a duplicate key, so a stream with two
            // entries for the same key fails instead of overwriting.
            dictionary.Add(pair.Key, pair.Value);
          }
          while (source.TryReadFieldHeader(field));
          // Data is assigned only when a dictionary had to be created. A later, non-consecutive
          // run of field-1 entries therefore finds it already set and appends to it.
          Dictionary<int, NPCData> newDictionary = oldDictionary == dictionary ? null : dictionary;
          if (newDictionary != null)
            value.Data = newDictionary;
        }
        else
        {
          if (value == null)
          {
            value = new NPCDataStorageData();
            ProtoReader.NoteObject(value, source);
          }
          source.SkipField();
        }
      }
      if (value == null)
      {
        value = new NPCDataStorageData();
        ProtoReader.NoteObject(value, source);
      }
      return value;
    }

    /// <summary>
    /// Writes eleven fields. Zero numbers, zero floats, null strings and the COMMON enum values are
    /// left out.
    /// </summary>
    private static void Write(PixelMonData value, ProtoWriter dest)
    {
      // As with NPCData, subtypes are rejected before anything is written.
      if (value.GetType() != typeof (PixelMonData))
        ThrowUnexpectedSubtype(typeof (PixelMonData), value.GetType());
      int id = value.id;
      if (id != 0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(id, dest);
      }
      string prefabName = value.prefabName;
      if (prefabName != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(prefabName, dest);
      }
      string title = value.title;
      if (title != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(title, dest);
      }
      float catchChance = value.catchChance;
      // A float is skipped only when it compares equal to 0f, so -0f is also omitted, while NaN
      // compares unequal and is written as four Fixed32 bytes.
      if (catchChance != 0f)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(catchChance, dest);
      }
      float runAwayChance = value.runAwayChance;
      if (runAwayChance != 0f)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(runAwayChance, dest);
      }
      float lifeTimeOnMap = value.lifeTimeOnMap;
      if (lifeTimeOnMap != 0f)
      {
        ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(lifeTimeOnMap, dest);
      }
      RarityType rarityType = value.rarityType;
      // COMMON is filtered out here, so the COMMON case inside the switch is never reached from this
      // method.
      if (rarityType != RarityType.COMMON)
      {
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        switch (rarityType)
        {
          case RarityType.COMMON:
            ProtoWriter.WriteInt32(0, dest);
            break;
          case RarityType.RARE:
            ProtoWriter.WriteInt32(1, dest);
            break;
          case RarityType.EPIC:
            ProtoWriter.WriteInt32(2, dest);
            break;
          case RarityType.LEGENDARY:
            ProtoWriter.WriteInt32(3, dest);
            break;
          default:
            ProtoWriter.ThrowEnumException(dest, rarityType);
            break;
        }
      }
      int hp = value.hp;
      if (hp != 0)
      {
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
        ProtoWriter.WriteInt32(hp, dest);
      }
      int damage = value.damage;
      if (damage != 0)
      {
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
        ProtoWriter.WriteInt32(damage, dest);
      }
      ElementType elementType = value.ElementType;
      // Same pattern as rarity: COMMON is never written and reads back as the enum's zero value.
      if (elementType != ElementType.COMMON)
      {
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
        switch (elementType)
        {
          case ElementType.COMMON:
            ProtoWriter.WriteInt32(0, dest);
            break;
          case ElementType.STORM:
            ProtoWriter.WriteInt32(1, dest);
            break;
          case ElementType.NATURE:
            ProtoWriter.WriteInt32(2, dest);
            break;
          case ElementType.FIRE:
            ProtoWriter.WriteInt32(3, dest);
            break;
          default:
            ProtoWriter.ThrowEnumException(dest, elementType);
            break;
        }
      }
      // Extension data goes out before field 11, so field numbers in the output are not strictly
      // ascending; Read matches by number, so order has no effect there.
      WriteExtensionFields(value, dest);
      string iconName = value.iconName;
      if (iconName == null)
        return;
      ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
      ProtoWriter.WriteString(iconName, dest);
    }

    /// <summary>
    /// Reads fields 1 to 11; any other number is passed to ReadExtensionField rather than skipped,
    /// which is how WriteExtensionFields can write it again later.
    /// </summary>
    private static PixelMonData Read(PixelMonData value, ProtoReader source)
    {
      // Both enum locals start at their zero values and carry the last decoded value across
      // repeated occurrences of fields 7 and 10.
      RarityType rarityType = new RarityType();
      ElementType elementType = new ElementType();
      int fieldNumber;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        if (fieldNumber == 1)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          int id = source.ReadInt32();
          value.id = id;
        }
        else if (fieldNumber == 2)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          string prefabName = source.ReadString();
          if (prefabName != null)
            value.prefabName = prefabName;
        }
        else if (fieldNumber == 3)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          string title = source.ReadString();
          if (title != null)
            value.title = title;
        }
        else if (fieldNumber == 4)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          value.catchChance = source.ReadSingle();
        }
        else if (fieldNumber == 5)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          value.runAwayChance = source.ReadSingle();
        }
        else if (fieldNumber == 6)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          value.lifeTimeOnMap = source.ReadSingle();
        }
        else if (fieldNumber == 7)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          int rawRarity = source.ReadInt32();
          // Maps 0 to 3 onto COMMON, RARE, EPIC and LEGENDARY; for example a 2 becomes EPIC, and
          // any other number goes to ThrowEnumException.
          switch (rawRarity)
          {
            case 0:
              rarityType = RarityType.COMMON;
              break;
            case 1:
              rarityType = RarityType.RARE;
              break;
            case 2:
              rarityType = RarityType.EPIC;
              break;
            case 3:
              rarityType = RarityType.LEGENDARY;
              break;
            default:
              source.ThrowEnumException(typeof (RarityType), rawRarity);
              break;
          }
          value.rarityType = rarityType;
        }
        else if (fieldNumber == 8)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          int hp = source.ReadInt32();
          value.hp = hp;
        }
        else if (fieldNumber == 9)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          int damage = source.ReadInt32();
          value.damage = damage;
        }
        else if (fieldNumber == 10)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          int rawElement = source.ReadInt32();
          switch (rawElement)
          {
            case 0:
              elementType = ElementType.COMMON;
              break;
            case 1:
              elementType = ElementType.STORM;
              break;
            case 2:
              elementType = ElementType.NATURE;
              break;
            case 3:
              elementType = ElementType.FIRE;
              break;
            default:
              source.ThrowEnumException(typeof (ElementType), rawElement);
              break;
          }
          value.ElementType = elementType;
        }
        else if (fieldNumber == 11)
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          string iconName = source.ReadString();
          if (iconName != null)
            value.iconName = iconName;
        }
        else
        {
          if (value == null)
          {
            value = new PixelMonData();
            ProtoReader.NoteObject(value, source);
          }
          // The object is created before the unknown field is handed over, so the extension data
          // always has an instance to attach to.
          ReadExtensionField(value, fieldNumber, source);
        }
      }
      if (value == null)
      {
        value = new PixelMonData();
        ProtoReader.NoteObject(value, source);
      }
      return value;
    }

    /// <summary>
    /// Same layout as the NPC storage writer, with each entry's value encoded through the
    /// PixelMonData overloads.
    /// </summary>
    private static void Write(PixelMonStorageData value, ProtoWriter dest)
    {
      Dictionary<int, PixelMonData> data = value.Data;
      if (data == null)
        return;
      Dictionary<int, PixelMonData> dictionary = data;
      foreach (KeyValuePair<int, PixelMonData> keyValuePair in dictionary)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
        Write(keyValuePair, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }

    /// <summary>
    /// Same merge rules as the NPC storage reader: entries are appended to an existing dictionary,
    /// and a duplicate key throws from Add.
    /// </summary>
    private static PixelMonStorageData Read(PixelMonStorageData value, ProtoReader source)
    {
      int fieldNumber;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        if (fieldNumber == 1)
        {
          if (value == null)
          {
            value = new PixelMonStorageData();
            ProtoReader.NoteObject(value, source);
          }
          Dictionary<int, PixelMonData> dictionary = value.Data;
          Dictionary<int, PixelMonData> oldDictionary = dictionary;
          if (dictionary == null)
            dictionary = new Dictionary<int, PixelMonData>();
          int field = source.FieldNumber;
          do
          {
            KeyValuePair<int, PixelMonData> empty = new KeyValuePair<int, PixelMonData>();
            SubItemToken token = ProtoReader.StartSubItem(source);
            KeyValuePair<int, PixelMonData> pair = Read(empty, source);
            ProtoReader.EndSubItem(token, source);
            dictionary.Add(pair.Key, pair.Value);
          }
          while (source.TryReadFieldHeader(field));
          Dictionary<int, PixelMonData> newDictionary = oldDictionary == dictionary ? null : dictionary;
          if (newDictionary != null)
            value.Data = newDictionary;
        }
        else
        {
          if (value == null)
          {
            value = new PixelMonStorageData();
            ProtoReader.NoteObject(value, source);
          }
          source.SkipField();
        }
      }
      if (value == null)
      {
        value = new PixelMonStorageData();
        ProtoReader.NoteObject(value, source);
      }
      return value;
    }

    /// <summary>
    /// Writes the settings dictionary as repeated field-1 entries; a null dictionary produces no
    /// output.
    /// </summary>
    private static void Write(PlayerParamsSettingsStorageData value, ProtoWriter dest)
    {
      Dictionary<int, SettingsData> data = value.Data;
      if (data == null)
        return;
      Dictionary<int, SettingsData> dictionary = data;
      foreach (KeyValuePair<int, SettingsData> keyValuePair in dictionary)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
        Write(keyValuePair, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }

    /// <summary>
    /// Rebuilds the settings dictionary with the same consecutive-run reading and
    /// assign-only-if-created rule as the other storage readers.
    /// </summary>
    private static PlayerParamsSettingsStorageData Read(PlayerParamsSettingsStorageData value, ProtoReader source)
    {
      int fieldNumber;
      while ((fieldNumber = source.ReadFieldHeader()) > 0)
      {
        if (fieldNumber == 1)
        {
          if (value == null)
          {
            value = new PlayerParamsSettingsStorageData();
            ProtoReader.NoteObject(value, source);
          }
          Dictionary<int, SettingsData> dictionary = value.Data;
          Dictionary<int, SettingsData> oldDictionary = dictionary;
          if (dictionary == null)
            dictionary = new Dictionary<int, SettingsData>();
          int field = source.FieldNumber;
          do
          {
            KeyValuePair<int, SettingsData> empty = new KeyValuePair<int, SettingsData>();
            SubItemToken token = ProtoReader.StartSubItem(source);
            KeyValuePair<int, SettingsData> pair = Read(empty, source);
            ProtoReader.EndSubItem(token, source);
            dictionary.Add(pair.Key, pair.Value);
          }
          while (source.TryReadFieldHeader(field));
          Dictionary<int, SettingsData> newDictionary = oldDictionary == dictionary ? null : dictionary;
          if (newDictionary != null)
            value.Data = newDictionary;
        }
        else
        {
          if (value == null)
          {
            value = new PlayerParamsSettingsStorageData();
            ProtoReader.NoteObject(value, source);
          }
          source.SkipField();
        }
      }
      if (value == null)
      {
        value = new PlayerParamsSettingsStorageData();
        ProtoReader.NoteObject(value, source);
      }
      return value;
    }

    /// <summary>
    /// Unlike the other writers here, this one writes all thirteen fields every time, including
    /// zeros, so every member is present on the wire.
    /// </summary>
    private static void Write(SettingsData value, ProtoWriter dest)
    {
      if (value.GetType() != typeof (SettingsData))
        ThrowUnexpectedSubtype(typeof (SettingsData), value.GetType());
      int startBonusId = value.StartBonusID;
      // Each value is written as a varint after its header; a StartBonusID of 0 still costs a
      // header byte plus one zero byte.
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      ProtoWriter.WriteInt32(startBonusId, dest);
      int spawnMonsBonusId = value.SpawnMonsBonusID;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      ProtoWriter.WriteInt32(spawnMonsBonusId, dest);
      int cubesCntForAds = value.CubesCntForAds;
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
      ProtoWriter.WriteInt32(cubesCntForAds, dest);
      int botPixelMonBonusId = value.BotPixelMonBonusID;
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
      ProtoWriter.WriteInt32(botPixelMonBonusId, dest);
      int trainerBonusId = value.TrainerBonusID;
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
      ProtoWriter.WriteInt32(trainerBonusId, dest);
      int fightBonusId = value.FightBonusID;
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
      ProtoWriter.WriteInt32(fightBonusId, dest);
      int spawnMonsSmallBonusId = value.SpawnMonsSmallBonusID;
      ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
      ProtoWriter.WriteInt32(spawnMonsSmallBonusId, dest);
      int trainerSmallBonusId = value.TrainerSmallBonusID;
      ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
      ProtoWriter.WriteInt32(trainerSmallBonusId, dest);
      int cubesCntForAdPoint = value.CubesCntForAdPoint;
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
      ProtoWriter.WriteInt32(cubesCntForAdPoint, dest);
      int spawnMonsTrashBonusId = value.SpawnMonsTrashBonusID;
      ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
      ProtoWriter.WriteInt32(spawnMonsTrashBonusId, dest);
      int firstSpawnMonsBonusId = value.FirstSpawnMonsBonusID;
      ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
      ProtoWriter.WriteInt32(firstSpawnMonsBonusId, dest);
      int pixelmonsCnt = value.PixelmonsCnt;
      ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
      ProtoWriter.WriteInt32(pixelmonsCnt, dest);
      int lureBonusForAds = value.LureBonusForADS;
      ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
      ProtoWriter.WriteInt32(lureBonusForAds, dest);
      // Extension data follows field 13, so anything read through ReadExtensionField for this
      // object is written out again after the known fields.
      WriteExtensionFields(value, dest);
    }
  }
}
