/*
 * Encodes and decodes several game data records in the protocol buffers wire format by driving
 * protobuf-net's ProtoWriter and ProtoReader directly. Each Write emits numbered fields for one
 * record type and opens a length-delimited sub-item for each nested record or dictionary entry.
 * Each Read loops over field headers until the reader reports the end of the current message. It
 * creates the target instance on the first field when none is given and registers it with the
 * reader. Dictionaries and lists travel as repeated sub-message fields and are appended to any
 * collection already present, while unknown field numbers are skipped. Every nested Write or Read
 * must sit between a StartSubItem and its matching EndSubItem, in that order.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

namespace engine.data
{
  public sealed partial class ProtobufSerializer : TypeModel {
    /// <summary>
    /// Decodes a CubeStorageData whose only known field is 1, one entry of the Data dictionary per
    /// occurrence. A caller-supplied obj is merged into rather than replaced.
    /// </summary>
    private static CubeStorageData Read(CubeStorageData obj, ProtoReader source)
    {
      int num;
      // ReadFieldHeader returns 0 once the current message or sub-item is exhausted, which ends
      // the loop.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        if (num == 1)
        {
          // Creation waits for the first field so a passed-in obj is reused. NoteObject registers
          // a newly made instance with the reader before its contents are filled.
          if (obj == null)
          {
            obj = new CubeStorageData();
            ProtoReader.NoteObject(obj, source);
          }
          // An existing dictionary is kept, so decoded entries are added to what obj already holds
          // instead of replacing it.
          Dictionary<int, CubeData> dictionary = obj.Data;
          Dictionary<int, CubeData> oldDictionary = dictionary;
          if (dictionary == null)
            dictionary = new Dictionary<int, CubeData>();
          // The current field number is kept so the loop below can take every adjacent entry with
          // the same number in one pass.
          int fieldNumber = source.FieldNumber;
          do
          {
            KeyValuePair<int, CubeData> pair = new KeyValuePair<int, CubeData>();
            // Each entry is its own length-delimited message. StartSubItem limits reading to it,
            // and the matching EndSubItem restores the outer position, so the two must stay
            // paired.
            SubItemToken token = ProtoReader.StartSubItem(source);
            // The key-value overload of Read fills the pair from the entry's own fields, starting
            // from a default pair.
            KeyValuePair<int, CubeData> keyValuePair = ProtobufSerializer.Read(pair, source);
            // The entry is added through ICollection, which goes to Dictionary's Add, so a key
            // that appears twice in the input throws ArgumentException instead of overwriting.
            ProtoReader.EndSubItem(token, source);
            ((ICollection<KeyValuePair<int, CubeData>>) dictionary).Add(keyValuePair);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          // Assigns back only when a new dictionary was created here; otherwise the entries
          // already went into the existing one.
          if (oldDictionary != dictionary)
            obj.Data = dictionary;
        }
        else
        {
          // Unknown fields still create the instance and are then skipped, so data carrying extra
          // fields still decodes.
          if (obj == null)
          {
            obj = new CubeStorageData();
            ProtoReader.NoteObject(obj, source);
          }
          source.SkipField();
        }
      }
      // Reached when the message had no fields and no obj was given; for example, a zero-length
      // sub-item yields a new, empty CubeStorageData.
      if (obj == null)
      {
        obj = new CubeStorageData();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Writes all nine settings as varint int32 fields 1 to 9 with no default check, so zeros are
    /// written too. For example, MaxCnt 3 becomes header byte 8 (field 1 shifted left 3, wire type
    /// 0) followed by 3.
    /// </summary>
    private static void Write(CupSettingsData obj, ProtoWriter dest)
    {
      // Only the exact CupSettingsData type is accepted; a derived instance throws before any byte
      // is written.
      if (obj.GetType() != typeof (CupSettingsData))
        TypeModel.ThrowUnexpectedSubtype(typeof (CupSettingsData), obj.GetType());
      // A negative value such as -1 takes ten bytes, because the protobuf standard sign-extends
      // int32 varints to 64 bits.
      int maxCnt = obj.MaxCnt;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      ProtoWriter.WriteInt32(maxCnt, dest);
      int buttonWinMin = obj.ButtonWinMin;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      ProtoWriter.WriteInt32(buttonWinMin, dest);
      int buttonWinMax = obj.ButtonWinMax;
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
      ProtoWriter.WriteInt32(buttonWinMax, dest);
      int mapWinMin = obj.MapWinMin;
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
      ProtoWriter.WriteInt32(mapWinMin, dest);
      int mapWinMax = obj.MapWinMax;
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
      ProtoWriter.WriteInt32(mapWinMax, dest);
      int buttonLoseMin = obj.ButtonLoseMin;
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
      ProtoWriter.WriteInt32(buttonLoseMin, dest);
      int buttonLoseMax = obj.ButtonLoseMax;
      ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
      ProtoWriter.WriteInt32(buttonLoseMax, dest);
      int mapLoseMin = obj.MapLoseMin;
      ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
      ProtoWriter.WriteInt32(mapLoseMin, dest);
      int mapLoseMax = obj.MapLoseMax;
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
      ProtoWriter.WriteInt32(mapLoseMax, dest);
    }

    /// <summary>
    /// Fields 1 to 9 may arrive in any order. A field seen twice leaves its last value, and a
    /// missing field keeps whatever obj or its constructor already held.
    /// </summary>
    private static CupSettingsData Read(CupSettingsData obj, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        int value;
        if (num == 1)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.MaxCnt = value;
        }
        else if (num == 2)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.ButtonWinMin = value;
        }
        else if (num == 3)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.ButtonWinMax = value;
        }
        else if (num == 4)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.MapWinMin = value;
        }
        else if (num == 5)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.MapWinMax = value;
        }
        else if (num == 6)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.ButtonLoseMin = value;
        }
        else if (num == 7)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.ButtonLoseMax = value;
        }
        else if (num == 8)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.MapLoseMin = value;
        }
        else if (num == 9)
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          value = source.ReadInt32();
          obj.MapLoseMax = value;
        }
        else
        {
          if (obj == null)
          {
            obj = new CupSettingsData();
            ProtoReader.NoteObject(obj, source);
          }
          // Unrecognised numbers are skipped once the instance exists, matching the other readers.
          source.SkipField();
        }
      }
      if (obj == null)
      {
        obj = new CupSettingsData();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Each Data entry becomes a repeated field 1 sub-message holding its key and value. A null or
    /// empty dictionary writes nothing, so both read back the same way.
    /// </summary>
    private static void Write(CupSettingsStorageData obj, ProtoWriter dest)
    {
      Dictionary<int, CupSettingsData> data = obj.Data;
      if (data == null)
        return;
      Dictionary<int, CupSettingsData> dictionary = data;
      // Entries follow the dictionary's enumeration order; the reader adds them one by one, so
      // order carries no meaning.
      foreach (KeyValuePair<int, CupSettingsData> keyValuePair in dictionary)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        // Wire type String means length-prefixed. StartSubItem reserves the length, and EndSubItem
        // fills it in once the pair has been written.
        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
        ProtobufSerializer.Write(keyValuePair, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }

    /// <summary>
    /// Works like the CubeStorageData reader, with CupSettingsData values: field 1 entries are
    /// added to an existing Data dictionary or a new one, and a repeated key throws on Add.
    /// </summary>
    private static CupSettingsStorageData Read(
      CupSettingsStorageData obj,
      ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        if (num == 1)
        {
          if (obj == null)
          {
            obj = new CupSettingsStorageData();
            ProtoReader.NoteObject(obj, source);
          }
          Dictionary<int, CupSettingsData> dictionary = obj.Data;
          Dictionary<int, CupSettingsData> oldDictionary = dictionary;
          if (dictionary == null)
            dictionary = new Dictionary<int, CupSettingsData>();
          // Adjacent field 1 headers are consumed by the do-while loop. A later, non-adjacent run
          // re-enters this branch and keeps adding to the same dictionary.
          int fieldNumber = source.FieldNumber;
          do
          {
            KeyValuePair<int, CupSettingsData> pair = new KeyValuePair<int, CupSettingsData>();
            SubItemToken token = ProtoReader.StartSubItem(source);
            KeyValuePair<int, CupSettingsData> keyValuePair = ProtobufSerializer.Read(pair, source);
            ProtoReader.EndSubItem(token, source);
            ((ICollection<KeyValuePair<int, CupSettingsData>>) dictionary).Add(keyValuePair);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          // Only a dictionary created here needs assigning back to Data.
          if (oldDictionary != dictionary)
            obj.Data = dictionary;
        }
        else
        {
          if (obj == null)
          {
            obj = new CupSettingsStorageData();
            ProtoReader.NoteObject(obj, source);
          }
          source.SkipField();
        }
      }
      if (obj == null)
      {
        obj = new CupSettingsStorageData();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Each dataInfo element becomes a repeated field 1 sub-message; a null list writes nothing.
    /// Elements are passed to StartSubItem as the sub-item's instance.
    /// </summary>
    private static void Write(DataScheme obj, ProtoWriter dest)
    {
      List<DataSchemeFileInfo> dataInfo = obj.dataInfo;
      if (dataInfo == null)
        return;
      List<DataSchemeFileInfo> list = dataInfo;
      foreach (DataSchemeFileInfo info in list)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(info, dest);
        ProtobufSerializer.Write(info, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }

    /// <summary>
    /// Decodes repeated field 1 into dataInfo, appending to an existing list or creating one when
    /// it is null.
    /// </summary>
    private static DataScheme Read(DataScheme obj, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        if (num == 1)
        {
          if (obj == null)
          {
            obj = new DataScheme();
            ProtoReader.NoteObject(obj, source);
          }
          List<DataSchemeFileInfo> list = obj.dataInfo;
          List<DataSchemeFileInfo> oldList = list;
          if (list == null)
            list = new List<DataSchemeFileInfo>();
          int fieldNumber = source.FieldNumber;
          do
          {
            SubItemToken token = ProtoReader.StartSubItem(source);
            // Passing null makes the element reader build a fresh DataSchemeFileInfo for every
            // entry, so entries never share an instance.
            DataSchemeFileInfo schemeFileInfo = ProtobufSerializer.Read((DataSchemeFileInfo) null, source);
            ProtoReader.EndSubItem(token, source);
            list.Add(schemeFileInfo);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          // Only a newly created list is stored back; an existing one already holds the appended
          // elements.
          if (oldList != list)
            obj.dataInfo = list;
        }
        else
        {
          if (obj == null)
          {
            obj = new DataScheme();
            ProtoReader.NoteObject(obj, source);
          }
          source.SkipField();
        }
      }
      if (obj == null)
      {
        obj = new DataScheme();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// type and hash_sum are written only when non-null, but mtime is always written. For example,
    /// mtime 0 still emits header 16 (field 2, wire type 0) and then a 0 byte.
    /// </summary>
    private static void Write(DataSchemeFileInfo obj, ProtoWriter dest)
    {
      string type = obj.type;
      if (type != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(type, dest);
      }
      uint mtime = obj.mtime;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      ProtoWriter.WriteUInt32(mtime, dest);
      string hashSum = obj.hash_sum;
      // hash_sum is the last field, so a null value simply ends the write.
      if (hashSum == null)
        return;
      ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
      ProtoWriter.WriteString(hashSum, dest);
    }

    /// <summary>
    /// Decodes type (1), mtime (2) and hash_sum (3). A string is assigned only when ReadString
    /// gives non-null, so reading never replaces a stored string with null.
    /// </summary>
    private static DataSchemeFileInfo Read(DataSchemeFileInfo obj, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        if (num == 1)
        {
          if (obj == null)
          {
            obj = new DataSchemeFileInfo();
            ProtoReader.NoteObject(obj, source);
          }
          string type = source.ReadString();
          if (type != null)
            obj.type = type;
        }
        else if (num == 2)
        {
          if (obj == null)
          {
            obj = new DataSchemeFileInfo();
            ProtoReader.NoteObject(obj, source);
          }
          uint mtime = source.ReadUInt32();
          obj.mtime = mtime;
        }
        else if (num == 3)
        {
          if (obj == null)
          {
            obj = new DataSchemeFileInfo();
            ProtoReader.NoteObject(obj, source);
          }
          string hashSum = source.ReadString();
          if (hashSum != null)
            obj.hash_sum = hashSum;
        }
        else
        {
          if (obj == null)
          {
            obj = new DataSchemeFileInfo();
            ProtoReader.NoteObject(obj, source);
          }
          source.SkipField();
        }
      }
      if (obj == null)
      {
        obj = new DataSchemeFileInfo();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Rejects subclasses, then writes each data entry as a repeated field 1 sub-message of string
    /// key and value; a null dictionary writes nothing after the type check.
    /// </summary>
    private static void Write(DictionaryProtoData obj, ProtoWriter dest)
    {
      if (obj.GetType() != typeof (DictionaryProtoData))
        TypeModel.ThrowUnexpectedSubtype(typeof (DictionaryProtoData), obj.GetType());
      Dictionary<string, SimpleTypeWrapObjectProtobuf> data = obj.data;
      if (data == null)
        return;
      Dictionary<string, SimpleTypeWrapObjectProtobuf> dictionary = data;
      foreach (KeyValuePair<string, SimpleTypeWrapObjectProtobuf> keyValuePair in dictionary)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
        ProtobufSerializer.Write(keyValuePair, dest);
        ProtoWriter.EndSubItem(token, dest);
      }
    }

    /// <summary>
    /// Decodes field 1 entries into data, keyed by string. As with the other dictionaries, a
    /// duplicate key throws on Add, and an existing dictionary is extended.
    /// </summary>
    private static DictionaryProtoData Read(DictionaryProtoData obj, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        if (num == 1)
        {
          if (obj == null)
          {
            obj = new DictionaryProtoData();
            ProtoReader.NoteObject(obj, source);
          }
          Dictionary<string, SimpleTypeWrapObjectProtobuf> dictionary = obj.data;
          Dictionary<string, SimpleTypeWrapObjectProtobuf> oldDictionary = dictionary;
          if (dictionary == null)
            dictionary = new Dictionary<string, SimpleTypeWrapObjectProtobuf>();
          int fieldNumber = source.FieldNumber;
          do
          {
            KeyValuePair<string, SimpleTypeWrapObjectProtobuf> pair = new KeyValuePair<string, SimpleTypeWrapObjectProtobuf>();
            SubItemToken token = ProtoReader.StartSubItem(source);
            KeyValuePair<string, SimpleTypeWrapObjectProtobuf> keyValuePair = ProtobufSerializer.Read(pair, source);
            ProtoReader.EndSubItem(token, source);
            ((ICollection<KeyValuePair<string, SimpleTypeWrapObjectProtobuf>>) dictionary).Add(keyValuePair);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          if (oldDictionary != dictionary)
            obj.data = dictionary;
        }
        else
        {
          if (obj == null)
          {
            obj = new DictionaryProtoData();
            ProtoReader.NoteObject(obj, source);
          }
          source.SkipField();
        }
      }
      if (obj == null)
      {
        obj = new DictionaryProtoData();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Writes only non-default members: true, non-zero numbers and a non-null string. An
    /// all-default instance therefore produces an empty message. For example, FloatValue 1.5 alone
    /// gives header 29 (field 3, wire type 5) followed by four little-endian bytes.
    /// </summary>
    private static void Write(SimpleTypeWrapObjectProtobuf obj, ProtoWriter dest)
    {
      bool boolValue = obj.BoolValue;
      if (boolValue)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(boolValue, dest);
      }
      int intValue = obj.IntValue;
      if (intValue != 0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(intValue, dest);
      }
      float floatValue = obj.FloatValue;
      // Negative zero compares equal to 0f here and is not written, while NaN compares unequal and
      // is written.
      if (floatValue != 0f)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
        ProtoWriter.WriteSingle(floatValue, dest);
      }
      double doubleValue = obj.DoubleValue;
      if (doubleValue != 0.0)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Fixed64, dest);
        ProtoWriter.WriteDouble(doubleValue, dest);
      }
      long longValue = obj.LongValue;
      if (longValue != 0L)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt64(longValue, dest);
      }
      string stringValue = obj.StringValue;
      if (stringValue == null)
        return;
      // The string goes out as header 50 (field 6, wire type 2), a length, then its UTF-8 bytes.
      ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
      ProtoWriter.WriteString(stringValue, dest);
    }

    /// <summary>
    /// Each field present overwrites its property. Because Write omits defaults, a missing field
    /// leaves obj's value alone: merging into an instance with IntValue 7 keeps 7 when field 2 is
    /// absent.
    /// </summary>
    private static SimpleTypeWrapObjectProtobuf Read(
      SimpleTypeWrapObjectProtobuf obj,
      ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        if (num == 1)
        {
          if (obj == null)
          {
            obj = new SimpleTypeWrapObjectProtobuf();
            ProtoReader.NoteObject(obj, source);
          }
          bool boolValue = source.ReadBoolean();
          obj.BoolValue = boolValue;
        }
        else if (num == 2)
        {
          if (obj == null)
          {
            obj = new SimpleTypeWrapObjectProtobuf();
            ProtoReader.NoteObject(obj, source);
          }
          int intValue = source.ReadInt32();
          obj.IntValue = intValue;
        }
        else if (num == 3)
        {
          if (obj == null)
          {
            obj = new SimpleTypeWrapObjectProtobuf();
            ProtoReader.NoteObject(obj, source);
          }
          float floatValue = source.ReadSingle();
          obj.FloatValue = floatValue;
        }
        else if (num == 4)
        {
          if (obj == null)
          {
            obj = new SimpleTypeWrapObjectProtobuf();
            ProtoReader.NoteObject(obj, source);
          }
          double doubleValue = source.ReadDouble();
          obj.DoubleValue = doubleValue;
        }
        else if (num == 5)
        {
          if (obj == null)
          {
            obj = new SimpleTypeWrapObjectProtobuf();
            ProtoReader.NoteObject(obj, source);
          }
          long longValue = source.ReadInt64();
          obj.LongValue = longValue;
        }
        else if (num == 6)
        {
          if (obj == null)
          {
            obj = new SimpleTypeWrapObjectProtobuf();
            ProtoReader.NoteObject(obj, source);
          }
          // A null string never clears StringValue; only a real string replaces it.
          string stringValue = source.ReadString();
          if (stringValue != null)
            obj.StringValue = stringValue;
        }
        else
        {
          if (obj == null)
          {
            obj = new SimpleTypeWrapObjectProtobuf();
            ProtoReader.NoteObject(obj, source);
          }
          source.SkipField();
        }
      }
      if (obj == null)
      {
        obj = new SimpleTypeWrapObjectProtobuf();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Rejects subclasses, then writes non-zero counts, each ChestSpawnPoint as a repeated field 3
    /// sub-message, and a non-null group_tag last.
    /// </summary>
    private static void Write(GroupChestSpawnPoint obj, ProtoWriter dest)
    {
      if (obj.GetType() != typeof (GroupChestSpawnPoint))
        TypeModel.ThrowUnexpectedSubtype(typeof (GroupChestSpawnPoint), obj.GetType());
      int minChestCount = obj.min_chest_count;
      if (minChestCount != 0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(minChestCount, dest);
      }
      int maxChestCount = obj.max_chest_count;
      if (maxChestCount != 0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(maxChestCount, dest);
      }
      List<ChestSpawnPoint> listSpawnPoint = obj.list_spawn_point;
      if (listSpawnPoint != null)
      {
        List<ChestSpawnPoint> list = listSpawnPoint;
        // Each element is passed as the sub-item instance and written by the ChestSpawnPoint
        // overload between its Start and End calls.
        foreach (ChestSpawnPoint item in list)
        {
          ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
          SubItemToken token = ProtoWriter.StartSubItem(item, dest);
          ProtobufSerializer.Write(item, dest);
          ProtoWriter.EndSubItem(token, dest);
        }
      }
      string groupTag = obj.group_tag;
      if (groupTag == null)
        return;
      ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
      ProtoWriter.WriteString(groupTag, dest);
    }

    /// <summary>
    /// Decodes the two counts, the spawn point list and the tag. List elements are appended in
    /// arrival order to any list already on obj.
    /// </summary>
    private static GroupChestSpawnPoint Read(GroupChestSpawnPoint obj, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        // One scratch variable serves both count fields, since each branch assigns it before use.
        int chestCount;
        if (num == 1)
        {
          if (obj == null)
          {
            obj = new GroupChestSpawnPoint();
            ProtoReader.NoteObject(obj, source);
          }
          chestCount = source.ReadInt32();
          obj.min_chest_count = chestCount;
        }
        else if (num == 2)
        {
          if (obj == null)
          {
            obj = new GroupChestSpawnPoint();
            ProtoReader.NoteObject(obj, source);
          }
          chestCount = source.ReadInt32();
          obj.max_chest_count = chestCount;
        }
        else if (num == 3)
        {
          if (obj == null)
          {
            obj = new GroupChestSpawnPoint();
            ProtoReader.NoteObject(obj, source);
          }
          List<ChestSpawnPoint> list = obj.list_spawn_point;
          List<ChestSpawnPoint> oldList = list;
          if (list == null)
            list = new List<ChestSpawnPoint>();
          // TryReadFieldHeader stops at the first header with a different number. If field 3
          // resumes later, this branch runs again and keeps appending to the same list.
          int fieldNumber = source.FieldNumber;
          do
          {
            SubItemToken token = ProtoReader.StartSubItem(source);
            // A null start value makes each element a new ChestSpawnPoint.
            ChestSpawnPoint chestSpawnPoint = ProtobufSerializer.Read((ChestSpawnPoint) null, source);
            ProtoReader.EndSubItem(token, source);
            list.Add(chestSpawnPoint);
          }
          while (source.TryReadFieldHeader(fieldNumber));
          if (oldList != list)
            obj.list_spawn_point = list;
        }
        else if (num == 4)
        {
          if (obj == null)
          {
            obj = new GroupChestSpawnPoint();
            ProtoReader.NoteObject(obj, source);
          }
          string groupTag = source.ReadString();
          if (groupTag != null)
            obj.group_tag = groupTag;
        }
        else
        {
          if (obj == null)
          {
            obj = new GroupChestSpawnPoint();
            ProtoReader.NoteObject(obj, source);
          }
          source.SkipField();
        }
      }
      if (obj == null)
      {
        obj = new GroupChestSpawnPoint();
        ProtoReader.NoteObject(obj, source);
      }
      return obj;
    }

    /// <summary>
    /// Rejects subclasses, then writes fields 1 to 6, leaving out zeros and false. For example, id
    /// 5 with everything else at default gives header 8 followed by 5.
    /// </summary>
    private static void Write(KitData obj, ProtoWriter dest)
    {
      if (obj.GetType() != typeof (KitData))
        TypeModel.ThrowUnexpectedSubtype(typeof (KitData), obj.GetType());
      int id = obj.id;
      if (id != 0)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(id, dest);
      }
      int bonusId = obj.bonusId;
      if (bonusId != 0)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(bonusId, dest);
      }
      // Because NONE is filtered out first, field 3 appears only for COINS or GEMS, and an absent
      // field reads back as obj's existing value.
      MoneyType moneyType = obj.moneyType;
      // The enum goes on the wire as fixed numbers, NONE as 0, COINS as 1 and GEMS as 2. These are
      // set here rather than taken from the enum's own values, so reordering the enum does not
      // change stored data. Any other value throws.
      if (moneyType != MoneyType.MONEY_TYPE_NONE)
      {
        // The header is written before the value is checked, so an unrecognised enum throws after
        // field 3's header has already gone to dest.
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        if (moneyType != MoneyType.MONEY_TYPE_NONE)
        {
          if (moneyType != MoneyType.MONEY_TYPE_COINS)
          {
            if (moneyType != MoneyType.MONEY_TYPE_GEMS)
              ProtoWriter.ThrowEnumException(dest, moneyType);
            ProtoWriter.WriteInt32(2, dest);
          }
          else
            ProtoWriter.WriteInt32(1, dest);
        }
        else
          ProtoWriter.WriteInt32(0, dest);
      }
      // Zero amounts are left out, like the other integer fields here.
      int moneyCount = obj.moneyCount;
      if (moneyCount != 0)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(moneyCount, dest);
      }
      int order = obj.order;
      if (order != 0)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(order, dest);
      }
      // isPremium comes last and is written only when true, as header 48 (field 6, wire type 0)
      // followed by 1.
      bool isPremium = obj.isPremium;
      if (!isPremium)
        return;
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
      ProtoWriter.WriteBoolean(isPremium, dest);
    }
  }
}
