// What lies outside this generated model: the extension fields of its records (field numbers past
// the generated ones) and the records it does not know, marked [ProtoContract] in DataModel.cs.
// Such a record (or a table entry KeyValuePair<K, record>) gets a key past 93; its fields are
// written by a protobuf-net RuntimeTypeModel and copied one by one into this model's stream, so it
// nests and reads like the generated records.
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace engine.data
{
    public sealed partial class ProtobufSerializer
    {
        #region Records outside the generated model

        /// <summary>
        /// Runtime keys are 1000 plus the type's index in RuntimeTypes; for example, the first type
        /// asked about gets 1000 and the second 1001.
        /// </summary>
        private const int RuntimeKeyBase = 1000;
        /// <summary>
        /// One model serves every runtime record; protobuf-net adds each record type on first use
        /// and lays it out from its ProtoMember attributes.
        /// </summary>
        private static readonly RuntimeTypeModel RuntimeModel = RuntimeTypeModel.Create();
        /// <summary>
        /// Append-only, so an index once given never changes; additions happen under a lock on the
        /// list itself.
        /// </summary>
        private static readonly List<Type> RuntimeTypes = new List<Type>();

        /// <summary>
        /// The key of a [ProtoContract] record or of a KeyValuePair whose value is one, else -1.
        /// </summary>
        private static int GetRuntimeKey(Type type)
        {
            // For KeyValuePair<K, V> the attribute is checked on V, but the pair type itself is
            // what gets registered, so LeagueData and KeyValuePair<int, LeagueData> receive two
            // different keys.
            Type record = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>) ? type.GetGenericArguments()[1] : type;
            // With inherit set to false, the attribute must sit on the record type itself; one on
            // a base class does not count.
            if (!Attribute.IsDefined(record, typeof(ProtoContractAttribute), false))
                return -1;
            lock (RuntimeTypes)
            {
                // The key is the list position, so it depends on the order in which types are
                // first asked for and holds only within this process.
                if (!RuntimeTypes.Contains(type))
                    RuntimeTypes.Add(type);
                return RuntimeKeyBase + RuntimeTypes.IndexOf(type);
            }
        }

        private static void WriteRuntimeRecord(object value, ProtoWriter dest)
        {
            // RuntimeModel serializes the record whole into memory, and its fields are then
            // replayed into dest at dest's current position, so they land inside whatever message
            // or sub-item dest is in.
            using (var stream = new MemoryStream())
            {
                RuntimeModel.Serialize(stream, value);
                // Rewinding is needed here; otherwise the reader would start at the end of the
                // stream and find no fields.
                stream.Position = 0;
                using (var reader = ProtoReader.Create(stream, RuntimeModel, null))
                    CopyFields(reader, dest);
            }
        }

        private static object ReadRuntimeRecord(int key, object value, ProtoReader source)
        {
            using (var stream = new MemoryStream())
            {
                // The fields of source's current sub-item are first re-encoded as a standalone
                // message, because RuntimeModel deserializes from a stream, not from this reader.
                using (var writer = ProtoWriter.Create(stream, RuntimeModel, null))
                {
                    CopyFields(source, writer);
                    // Close flushes the writer's buffer into the stream; rewinding before it would
                    // leave the end of the message behind.
                    writer.Close();
                }
                stream.Position = 0;
                // value is either an existing instance to fill in or null for a new one. The key
                // is turned back into its registered type, so it must come from GetRuntimeKey in
                // this process.
                return RuntimeModel.Deserialize(stream, value, RuntimeTypes[key - RuntimeKeyBase]);
            }
        }

        /// <summary>
        /// Copies the fields of one message (up to the end of the sub-item or stream) unchanged.
        /// </summary>
        private static void CopyFields(ProtoReader source, ProtoWriter dest)
        {
            int field;
            // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which stops
            // the copy without touching the parent's next field.
            while ((field = source.ReadFieldHeader()) > 0)
            {
                WireType wireType = source.WireType;
                ProtoWriter.WriteFieldHeader(field, wireType, dest);
                // The header keeps the same number and wire type. Variant and Fixed64 go through
                // 64-bit reads so no value loses bits; for example, a varint -1 read as a long is
                // written back as the same varint. Fixed32 is copied as 32 bits. Any other wire
                // type is taken as a length-prefixed field, such as a string, nested record or
                // packed list, and copied as raw bytes without decoding.
                if (wireType == WireType.Variant || wireType == WireType.Fixed64)
                    ProtoWriter.WriteInt64(source.ReadInt64(), dest);
                else if (wireType == WireType.Fixed32)
                    ProtoWriter.WriteInt32(source.ReadInt32(), dest);
                else
                    ProtoWriter.WriteBytes(ProtoReader.AppendBytes(null, source), dest);
            }
        }

        private static void WriteRecord(int field, object value, ProtoWriter dest)
        {
            // A null record writes no field at all, so on read the member keeps the value it
            // already had.
            if (value == null)
                return;
            // WireType.String makes the record a length-prefixed sub-item, the form CopyFields
            // copies as raw bytes.
            ProtoWriter.WriteFieldHeader(field, WireType.String, dest);
            // The key comes from the value's actual type, while ReadRecord looks up typeof(T), so
            // the two agree only when the value is exactly of that type.
            ProtoWriter.WriteObject(value, GetRuntimeKey(value.GetType()), dest);
        }

        private static T ReadRecord<T>(ProtoReader source)
        {
            // null asks for a new instance rather than filling an existing one.
            return (T)ProtoReader.ReadObject(null, GetRuntimeKey(typeof(T)), source);
        }

        #endregion

        #region Extension fields of the generated records

        private static void WriteInt(int field, int value, ProtoWriter dest)
        {
            // Zero is never written, so a zero and a missing field both read back as the
            // constructor's 0.
            if (value == 0)
                return;
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, dest);
            ProtoWriter.WriteInt32(value, dest);
        }

        private static void WriteBool(int field, bool value, ProtoWriter dest)
        {
            // false becomes 0 and so is not written; true is written as the varint 1.
            WriteInt(field, value ? 1 : 0, dest);
        }

        private static void WriteExtensionFields(global::User value, ProtoWriter dest)
        {
            // Field numbers 9 and 10 come after the generated User fields, and the read method
            // below must use the same numbers.
            WriteInt(9, value.league, dest);
            WriteBool(10, value.blocked, dest);
        }

        private static void ReadExtensionField(global::User value, int field, ProtoReader source)
        {
            // Called with the field header already read. Any number it does not own is skipped, so
            // unknown fields in a save do not stop the read.
            if (field == 9) value.league = source.ReadInt32();
            else if (field == 10) value.blocked = source.ReadBoolean();
            else source.SkipField();
        }

        private static void WriteExtensionFields(global::UserArtikul value, ProtoWriter dest)
        {
            WriteInt(6, value.hp, dest);
            WriteBool(7, value.isNew, dest);
            WriteInt(8, value.level, dest);
        }

        private static void ReadExtensionField(global::UserArtikul value, int field, ProtoReader source)
        {
            if (field == 6) value.hp = source.ReadInt32();
            else if (field == 7) value.isNew = source.ReadBoolean();
            else if (field == 8) value.level = source.ReadInt32();
            else source.SkipField();
        }

        private static void WriteExtensionFields(global::UserData value, ProtoWriter dest)
        {
            // The list is written unpacked, as one header and varint per id; for example, ids 4
            // and 4 give two field-8 entries and read back as [4, 4].
            if (value.alreadySeenPixelmons != null)
                foreach (int id in value.alreadySeenPixelmons)
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(id, dest);
                }
            WriteRecord(9, value.tutorial, dest);
        }

        private static void ReadExtensionField(global::UserData value, int field, ProtoReader source)
        {
            // The list is made on the first field-8 entry, so with no entries it stays as it was.
            if (field == 8) (value.alreadySeenPixelmons ?? (value.alreadySeenPixelmons = new List<int>())).Add(source.ReadInt32());
            else if (field == 9) value.tutorial = ReadRecord<global::UserTutorialData>(source);
            else source.SkipField();
        }

        private static void WriteExtensionFields(global::UserSettingsData value, ProtoWriter dest)
        {
            WriteInt(8, value.shopSeenVersion, dest);
            // Written as the enum's int value; a 0 is dropped like any other zero.
            WriteInt(9, (int)value.joistickPosition, dest);
        }

        private static void ReadExtensionField(global::UserSettingsData value, int field, ProtoReader source)
        {
            if (field == 8) value.shopSeenVersion = source.ReadInt32();
            else if (field == 9) value.joistickPosition = (engine.unity.JoisticPosition)source.ReadInt32();
            else source.SkipField();
        }

        private static void WriteExtensionFields(global::UserStatsData value, ProtoWriter dest)
        {
            WriteInt(5, value.tryPokemonsCaught, dest);
            WriteInt(6, value.pokemonTrained, dest);
            WriteInt(7, value.fightsWin, dest);
            WriteBool(8, value.firstShowGameMap, dest);
            WriteBool(9, value.firstShowTraining, dest);
            WriteBool(10, value.firstDeckShow, dest);
        }

        private static void ReadExtensionField(global::UserStatsData value, int field, ProtoReader source)
        {
            switch (field)
            {
                case 5: value.tryPokemonsCaught = source.ReadInt32(); break;
                case 6: value.pokemonTrained = source.ReadInt32(); break;
                case 7: value.fightsWin = source.ReadInt32(); break;
                case 8: value.firstShowGameMap = source.ReadBoolean(); break;
                case 9: value.firstShowTraining = source.ReadBoolean(); break;
                case 10: value.firstDeckShow = source.ReadBoolean(); break;
                default: source.SkipField(); break;
            }
        }

        private static void WriteExtensionFields(global::PixelMonData value, ProtoWriter dest)
        {
            WriteInt(12, value.escapeChance, dest);
            // Each level becomes its own field-13 record; WriteRecord drops a null entry, so the
            // list reads back without it.
            if (value.levels != null)
                foreach (var level in value.levels)
                    WriteRecord(13, level, dest);
        }

        private static void ReadExtensionField(global::PixelMonData value, int field, ProtoReader source)
        {
            // Repeated field 13 appends one PixelmonLevelData per entry in wire order and creates
            // the list on the first entry.
            if (field == 12) value.escapeChance = source.ReadInt32();
            else if (field == 13) (value.levels ?? (value.levels = new List<global::PixelmonLevelData>())).Add(ReadRecord<global::PixelmonLevelData>(source));
            else source.SkipField();
        }

        private static void WriteExtensionFields(global::SettingsData value, ProtoWriter dest)
        {
            // Fields 14 to 22 follow the generated SettingsData fields, and each is dropped when
            // zero.
            WriteInt(14, value.BankBonusForADS, dest);
            WriteInt(15, value.ShopBonusForADS, dest);
            WriteInt(16, value.ShopVersion, dest);
            WriteInt(17, value.SpawnGameBonusID, dest);
            WriteInt(18, value.SpawnGameSmallBonusID, dest);
            WriteInt(19, value.StartBonusSkinsID, dest);
            WriteInt(20, value.StartBonusConsumeAstralDoubleID, dest);
            WriteInt(21, value.FirstCatchPokemonByTypeBonusID, dest);
            WriteInt(22, value.OtherCatchPokemonByTypeBonusID, dest);
        }

        private static void ReadExtensionField(global::SettingsData value, int field, ProtoReader source)
        {
            switch (field)
            {
                case 14: value.BankBonusForADS = source.ReadInt32(); break;
                case 15: value.ShopBonusForADS = source.ReadInt32(); break;
                case 16: value.ShopVersion = source.ReadInt32(); break;
                case 17: value.SpawnGameBonusID = source.ReadInt32(); break;
                case 18: value.SpawnGameSmallBonusID = source.ReadInt32(); break;
                case 19: value.StartBonusSkinsID = source.ReadInt32(); break;
                case 20: value.StartBonusConsumeAstralDoubleID = source.ReadInt32(); break;
                case 21: value.FirstCatchPokemonByTypeBonusID = source.ReadInt32(); break;
                case 22: value.OtherCatchPokemonByTypeBonusID = source.ReadInt32(); break;
                default: source.SkipField(); break;
            }
        }

        #endregion
    }
}
