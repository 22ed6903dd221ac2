/*
 * Serializes a family of user records to and from the protobuf wire format with protobuf-net's
 * low-level ProtoWriter and ProtoReader, as one part of the partial ProtobufSerializer type model.
 * Each record type gets a Write and a Read overload, and overload resolution on the static type
 * picks the nested serializer. A UserStorageData holds a map of int to UserData, and each UserData
 * nests a user, a skill map, slot, lure, settings and stats records. Write emits fields in
 * ascending number order, while Read accepts them in any order. Read merges into the object it is
 * given, or creates one when handed null, and never returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace engine.data
{
    public sealed partial class ProtobufSerializer
        : TypeModel
    {
        #region Type Serializers
        /// <summary>
        /// Emits each UserData member as a numbered field: scalars as varints, and nested records
        /// and collection entries as length-delimited sub-messages. Reading a field number through
        /// another member's Read case would misread the stream, so these numbers must match the
        /// Read overload below.
        /// </summary>
        static void Write(global::UserData obj, ProtoWriter writer)
        {
            {
                // Id is written even when it is zero, unlike the settings and slot records, so
                // field 1 is always present. A negative Id still goes out as a plain varint, which
                // under protobuf's int32 encoding takes ten bytes.
                var value = obj.Id;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.user;
                // A null user simply omits field 2, and on read the user member is then left as it
                // was.
                if (value != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    SubItemToken token;
                    // StartSubItem and EndSubItem bracket the nested write so the length prefix of
                    // this String field covers exactly the nested bytes. Each token must be handed
                    // back to its own EndSubItem, innermost first.
                    token = ProtoWriter.StartSubItem(value, writer);
                    Write(value, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var value = obj.skillStorage;
                if (value != null)
                {
                    var items = value;
                    // A map has no single wire value, so every entry gets its own field-3 header
                    // and sub-message. An empty dictionary writes nothing, the same as null, so a
                    // reader cannot tell the two apart.
                    foreach (var item in items)
                    {
                        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                        SubItemToken token;
                        // No object is passed here for the nesting check, because each entry is a
                        // key/value pair struct rather than a tracked reference. The list items in
                        // fields 4 and 7 pass the item itself.
                        token = ProtoWriter.StartSubItem(null, writer);
                        Write(item, writer);
                        ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                var value = obj.slotStorage;
                if (value != null)
                {
                    var items = value;
                    foreach (var item in items)
                    {
                        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                        SubItemToken token;
                        token = ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                var value = obj.settings;
                if (value != null)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    SubItemToken token;
                    token = ProtoWriter.StartSubItem(value, writer);
                    Write(value, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var value = obj.stats;
                if (value != null)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                    SubItemToken token;
                    token = ProtoWriter.StartSubItem(value, writer);
                    Write(value, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var value = obj.activeLureStorage;
                if (value != null)
                {
                    var items = value;
                    foreach (var item in items)
                    {
                        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                        SubItemToken token;
                        token = ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            // Called after all known fields, so whatever extension data the object carries follows
            // fields 1 to 7 in the output.
            WriteExtensionFields(obj, writer);
        }
        /// <summary>
        /// Consumes field headers until the current message or sub-message ends, dispatching on
        /// field number. Each case creates the target object lazily on first use, so an object
        /// passed in by the caller is filled in place and keeps any members the stream does not
        /// mention.
        /// </summary>
        static global::UserData Read(global::UserData obj, ProtoReader reader)
        {
            int field;
            // ReadFieldHeader yields zero at the end of the enclosing sub-message or stream, which
            // ends the loop. Positive numbers are dispatched to their case.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // GetUninitializedObject builds the instance without running any
                            // constructor or field initializers, so collection members start out
                            // null. That is why the collection cases below create their own list
                            // or dictionary. NoteObject registers the new instance with the reader
                            // as soon as it exists.
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.Id = value;
                            continue;
                        }
                    case 2:
                        {
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            var value = obj.user;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            global::User set;
                            // The current user, possibly null, is passed in so that a repeated
                            // field 2 merges into the same object rather than replacing it.
                            set = Read(value, reader);
                            ProtoReader.EndSubItem(token, reader);
                            // Only a non-null result is stored, so the existing user is never
                            // cleared by a read.
                            if (set != null) obj.user = set;
                            continue;
                        }
                    case 3:
                        {
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            var items = obj.skillStorage;
                            var oldItems = items;
                            // When the stream carries skill entries but the member is null, a
                            // fresh dictionary is created. Otherwise new entries are appended to
                            // the existing one.
                            if (items == null)
                            items = new Dictionary<global::SkillId, global::SkillData>();
                            {
                                // The field number is captured so the do/while can take a run of
                                // consecutive field-3 entries in one pass. For example, entries
                                // tagged 3,3,4,3 fill the map in two visits to this case, the
                                // second appending to the same dictionary.
                                field = reader.FieldNumber;
                                do
                                {
                                var token = ProtoReader.StartSubItem(reader);
                                KeyValuePair<global::SkillId, global::SkillData> newItem;
                                // Each entry is read as a fresh key/value pair from its own
                                // sub-message. Adding it through ICollection on a Dictionary
                                // throws when the key is already present, so a stream with a
                                // repeated skill key fails instead of overwriting the entry.
                                newItem = Read(default (KeyValuePair<global::SkillId, global::SkillData>), reader);
                                ProtoReader.EndSubItem(token, reader);
                                ((ICollection<KeyValuePair<global::SkillId, global::SkillData>>)items).Add(newItem);
                                }
                                while (reader.TryReadFieldHeader(field));
                            }
                            // Assigns back only when a new dictionary was created here. An
                            // existing one was already changed in place.
                            if (oldItems != items) obj.skillStorage = items;
                            continue;
                        }
                    case 4:
                        {
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            var items = obj.slotStorage;
                            var oldItems = items;
                            if (items == null)
                            items = new List<global::UserSlotData>();
                            {
                                field = reader.FieldNumber;
                                do
                                {
                                var token = ProtoReader.StartSubItem(reader);
                                global::UserSlotData newItem;
                                // Passing default, which is null for this class, makes the slot
                                // Read create a new object for every list element.
                                newItem = Read(default (global::UserSlotData), reader);
                                ProtoReader.EndSubItem(token, reader);
                                items.Add(newItem);
                                }
                                while (reader.TryReadFieldHeader(field));
                            }
                            if (oldItems != items) obj.slotStorage = items;
                            continue;
                        }
                    case 5:
                        {
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            var value = obj.settings;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            global::UserSettingsData set;
                            set = Read(value, reader);
                            ProtoReader.EndSubItem(token, reader);
                            if (set != null) obj.settings = set;
                            continue;
                        }
                    case 6:
                        {
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            var value = obj.stats;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            global::UserStatsData set;
                            set = Read(value, reader);
                            ProtoReader.EndSubItem(token, reader);
                            if (set != null) obj.stats = set;
                            continue;
                        }
                    case 7:
                        {
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            var items = obj.activeLureStorage;
                            var oldItems = items;
                            if (items == null)
                            items = new List<global::UserLureData>();
                            {
                                field = reader.FieldNumber;
                                do
                                {
                                var token = ProtoReader.StartSubItem(reader);
                                global::UserLureData newItem;
                                newItem = Read(default (global::UserLureData), reader);
                                ProtoReader.EndSubItem(token, reader);
                                items.Add(newItem);
                                }
                                while (reader.TryReadFieldHeader(field));
                            }
                            if (oldItems != items) obj.activeLureStorage = items;
                            continue;
                        }
                    default:
                        {
                            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
                            // Unknown field numbers go to ReadExtensionField rather than being
                            // skipped. UserData, UserSettingsData and UserStatsData are the three
                            // types that do this, and they are also the three whose Write ends
                            // with WriteExtensionFields.
                            ReadExtensionField(obj, field, reader);
                            continue;
                        }
                }
            }
            // An empty message, for example a zero-length sub-item, never enters a case, so the
            // object is created here. The method never returns null.
            if (obj == null) { obj = (global::UserData)BclHelpers.GetUninitializedObject(typeof(global::UserData)); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes all five fields unconditionally, including zero values, with the three doubles as
        /// 8-byte Fixed64 values. No extension fields are written for this type.
        /// </summary>
        static void Write(global::UserLureData obj, ProtoWriter writer)
        {
            {
                var value = obj.Id;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.artikulId;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.cTime;
                // Fixed64 puts the double's raw 8 bytes on the wire. The header byte is (3 << 3) |
                // 1 = 25.
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(value, writer);
            }
            {
                var value = obj.latitude;
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(value, writer);
            }
            {
                var value = obj.longitude;
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(value, writer);
            }
        }
        /// <summary>
        /// Mirrors the lure Write field by field. Doubles read back bit for bit, so coordinates and
        /// cTime survive unchanged. Like UserData, a missing instance is made without running its
        /// constructor.
        /// </summary>
        static global::UserLureData Read(global::UserLureData obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = (global::UserLureData)BclHelpers.GetUninitializedObject(typeof(global::UserLureData)); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.Id = value;
                            continue;
                        }
                    case 2:
                        {
                            if (obj == null) { obj = (global::UserLureData)BclHelpers.GetUninitializedObject(typeof(global::UserLureData)); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.artikulId = value;
                            continue;
                        }
                    case 3:
                        {
                            if (obj == null) { obj = (global::UserLureData)BclHelpers.GetUninitializedObject(typeof(global::UserLureData)); ProtoReader.NoteObject(obj, reader); }
                            var value = ((double)reader.ReadDouble());
                            obj.cTime = value;
                            continue;
                        }
                    case 4:
                        {
                            if (obj == null) { obj = (global::UserLureData)BclHelpers.GetUninitializedObject(typeof(global::UserLureData)); ProtoReader.NoteObject(obj, reader); }
                            var value = ((double)reader.ReadDouble());
                            obj.latitude = value;
                            continue;
                        }
                    case 5:
                        {
                            if (obj == null) { obj = (global::UserLureData)BclHelpers.GetUninitializedObject(typeof(global::UserLureData)); ProtoReader.NoteObject(obj, reader); }
                            var value = ((double)reader.ReadDouble());
                            obj.longitude = value;
                            continue;
                        }
                    default:
                        {
                            if (obj == null) { obj = (global::UserLureData)BclHelpers.GetUninitializedObject(typeof(global::UserLureData)); ProtoReader.NoteObject(obj, reader); }
                            // Unlike UserData, unknown fields here are read past and dropped, so
                            // writing the object again loses them.
                            reader.SkipField();
                            continue;
                        }
                }
            }
            if (obj == null) { obj = (global::UserLureData)BclHelpers.GetUninitializedObject(typeof(global::UserLureData)); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Serializes only the Data map, one field-1 sub-message per key/value entry. A null or
        /// empty map produces an empty message.
        /// </summary>
        static void Write(global::UserLureStorageData obj, ProtoWriter writer)
        {
            {
                var value = obj.Data;
                if (value != null)
                {
                    var items = value;
                    foreach (var item in items)
                    {
                        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                        SubItemToken token;
                        token = ProtoWriter.StartSubItem(null, writer);
                        Write(item, writer);
                        ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the int-to-lure map, appending to any dictionary the instance already holds.
        /// Duplicate keys throw through the ICollection Add, as with the skill map.
        /// </summary>
        static global::UserLureStorageData Read(global::UserLureStorageData obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            // This type and the remaining ones are created with their constructor,
                            // so any initial values it sets apply before fields are read.
                            if (obj == null) { obj = new global::UserLureStorageData(); ProtoReader.NoteObject(obj, reader); }
                            var items = obj.Data;
                            var oldItems = items;
                            if (items == null)
                            items = new Dictionary<int, global::UserLureData>();
                            {
                                field = reader.FieldNumber;
                                do
                                {
                                var token = ProtoReader.StartSubItem(reader);
                                KeyValuePair<int, global::UserLureData> newItem;
                                // Each entry is read into a fresh pair, and the lure inside it is
                                // read into a new object rather than merged.
                                newItem = Read(default (KeyValuePair<int, global::UserLureData>), reader);
                                ProtoReader.EndSubItem(token, reader);
                                ((ICollection<KeyValuePair<int, global::UserLureData>>)items).Add(newItem);
                                }
                                while (reader.TryReadFieldHeader(field));
                            }
                            if (oldItems != items) obj.Data = items;
                            continue;
                        }
                    default:
                        {
                            if (obj == null) { obj = new global::UserLureStorageData(); ProtoReader.NoteObject(obj, reader); }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            if (obj == null) { obj = new global::UserLureStorageData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes settings fields only when they differ from their default. False flags, a zero
        /// screenshotCounter and an empty or null deck produce no bytes at all.
        /// </summary>
        static void Write(global::UserSettingsData obj, ProtoWriter writer) {
            {
                var value = obj.activeAR;
                // Because false is omitted, reading into an existing settings object whose flag is
                // already true leaves it true. Only a freshly created object gets false for an
                // omitted flag.
                if (value != default(bool))
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                var value = obj.firstInitSpawn;
                if (value != default(bool))
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                var value = obj.notifInitSpawn;
                if (value != default(bool))
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                // Each deck entry is written as its own field-4 varint, unpacked. For example, a
                // deck of 3 and 7 becomes two field-4 values, with the order kept.
                var value = obj.savedPixelmonDeck;
                if (value != null)
                {
                    var items = value;
                    foreach (var item in items)
                    {
                        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                        ProtoWriter.WriteInt32(item, writer);
                    }
                }
            }
            {
                var value = obj.musicOn;
                if (value != default(bool))
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                var value = obj.soundOn;
                if (value != default(bool))
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                var value = obj.screenshotCounter;
                if (value != default(int))
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            // Appends extension data after field 7, matching the ReadExtensionField default on
            // read.
            WriteExtensionFields(obj, writer);
        }
        /// <summary>
        /// Sets each scalar from its varint. Field 4 accepts both the unpacked form this Write
        /// produces and the packed length-delimited form, so data from either encoding loads.
        /// </summary>
        static global::UserSettingsData Read(global::UserSettingsData obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadBoolean();
                            obj.activeAR = value;
                            continue;
                        }
                    case 2:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadBoolean();
                            obj.firstInitSpawn = value;
                            continue;
                        }
                    case 3:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadBoolean();
                            obj.notifInitSpawn = value;
                            continue;
                        }
                    case 4:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            var items = obj.savedPixelmonDeck;
                            var oldItems = items;
                            if (items == null)
                            items = new List<int>();
                                // A String wire type on field 4 means a packed block: one length
                                // prefix followed by back-to-back varints.
                                if (reader.WireType == WireType.String)
                            {
                                SubItemToken token = ProtoReader.StartSubItem(reader);
                                // HasSubValue stays true until the packed block's bytes are used
                                // up, so every varint inside is added before EndSubItem.
                                while (ProtoReader.HasSubValue(WireType.Variant, reader))
                                items.Add(reader.ReadInt32());
                                ProtoReader.EndSubItem(token, reader);
                            }
                            else
                            {
                                // The unpacked form repeats the field-4 header per value. The
                                // do/while gathers consecutive ones, and any later run re-enters
                                // the case and appends to the same list.
                                field = reader.FieldNumber;
                                do
                                {
                                    items.Add(reader.ReadInt32());
                                }
                                while (reader.TryReadFieldHeader(field));
                            }
                            // The list is stored only when newly created. Otherwise values were
                            // appended to the existing list in place.
                            if (oldItems != items) obj.savedPixelmonDeck = items;
                            continue;
                        }
                    case 5:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadBoolean();
                            obj.musicOn = value;
                            continue;
                        }
                    case 6:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadBoolean();
                            obj.soundOn = value;
                            continue;
                        }
                    case 7:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.screenshotCounter = value;
                            continue;
                        }
                    default:
                        {
                            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
                            ReadExtensionField(obj, field, reader);
                            continue;
                        }
                }
            }
            if (obj == null) { obj = new global::UserSettingsData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Like settings, each slot field is omitted when zero or false. A slot with all default
        /// values becomes an empty sub-message, which still counts as one list element on read.
        /// </summary>
        static void Write(global::UserSlotData obj, ProtoWriter writer) {
            {
                var value = obj.userArtikulid;
                if (value != default(int))
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.artikulid;
                if (value != default(int))
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.isActive;
                if (value != default(bool))
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(value, writer);
                }
            }
            {
                var value = obj.ammoInClip;
                if (value != default(int))
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.totalAmmoCount;
                if (value != default(int))
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(value, writer);
                }
            }
        }
        /// <summary>
        /// Reads one slot. Omitted fields keep the new object's constructor values. Unknown fields
        /// are skipped and dropped, since this type has no extension handling.
        /// </summary>
        static global::UserSlotData Read(global::UserSlotData obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::UserSlotData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.userArtikulid = value;
                            continue;
                        }
                    case 2:
                        {
                            if (obj == null) { obj = new global::UserSlotData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.artikulid = value;
                            continue;
                        }
                    case 3:
                        {
                            if (obj == null) { obj = new global::UserSlotData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadBoolean();
                            obj.isActive = value;
                            continue;
                        }
                    case 4:
                        {
                            if (obj == null) { obj = new global::UserSlotData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.ammoInClip = value;
                            continue;
                        }
                    case 5:
                        {
                            if (obj == null) { obj = new global::UserSlotData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.totalAmmoCount = value;
                            continue;
                        }
                    default:
                        {
                            if (obj == null) { obj = new global::UserSlotData(); ProtoReader.NoteObject(obj, reader); }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            if (obj == null) { obj = new global::UserSlotData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// All four counters are written even when zero, and then any extension data follows.
        /// </summary>
        static void Write(global::UserStatsData obj, ProtoWriter writer)
        {
            {
                var value = obj.adsShown;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.pokemonsCaught;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.trainersFight;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.metersWalked;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            WriteExtensionFields(obj, writer);
        }
        /// <summary>
        /// Reads the counters as int32 varints. Unknown fields are kept through ReadExtensionField
        /// instead of being skipped, so stats data round-trips fields this code does not know.
        /// </summary>
        static global::UserStatsData Read(global::UserStatsData obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::UserStatsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.adsShown = value;
                            continue;
                        }
                    case 2:
                        {
                            if (obj == null) { obj = new global::UserStatsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.pokemonsCaught = value;
                            continue;
                        }
                    case 3:
                        {
                            if (obj == null) { obj = new global::UserStatsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.trainersFight = value;
                            continue;
                        }
                    case 4:
                        {
                            if (obj == null) { obj = new global::UserStatsData(); ProtoReader.NoteObject(obj, reader); }
                            var value = reader.ReadInt32();
                            obj.metersWalked = value;
                            continue;
                        }
                    default:
                        {
                            if (obj == null) { obj = new global::UserStatsData(); ProtoReader.NoteObject(obj, reader); }
                            ReadExtensionField(obj, field, reader);
                            continue;
                        }
                }
            }
            if (obj == null) { obj = new global::UserStatsData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Top-level container: every entry of the int-to-UserData map is written as a field-1
        /// sub-message. The UserData for each entry is written through the pair's Write overload.
        /// </summary>
        static void Write(global::UserStorageData obj, ProtoWriter writer)
        {
            {
                var value = obj.Data;
                if (value != null)
                {
                    var items = value;
                    foreach (var item in items)
                    {
                        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                        SubItemToken token;
                        token = ProtoWriter.StartSubItem(null, writer);
                        Write(item, writer);
                        ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the int-to-UserData map, reading each entry's UserData into a new object that
        /// is created without its constructor. A key that appears twice throws rather than merging
        /// the two users.
        /// </summary>
        static global::UserStorageData Read(global::UserStorageData obj, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        {
                            if (obj == null) { obj = new global::UserStorageData(); ProtoReader.NoteObject(obj, reader); }
                            var items = obj.Data;
                            var oldItems = items;
                            if (items == null)
                            items = new Dictionary<int, global::UserData>();
                            {
                                field = reader.FieldNumber;
                                do
                                {
                                var token = ProtoReader.StartSubItem(reader);
                                KeyValuePair<int, global::UserData> newItem;
                                newItem = Read(default (KeyValuePair<int, global::UserData>), reader);
                                ProtoReader.EndSubItem(token, reader);
                                ((ICollection<KeyValuePair<int, global::UserData>>)items).Add(newItem);
                                }
                                while (reader.TryReadFieldHeader(field));
                            }
                            // Assigns the dictionary only if it was created here, so an existing
                            // map passed in by the caller keeps its identity.
                            if (oldItems != items) obj.Data = items;
                            continue;
                        }
                    default:
                        {
                            if (obj == null) { obj = new global::UserStorageData(); ProtoReader.NoteObject(obj, reader); }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            // An empty stream still yields an empty UserStorageData, whose Data is whatever the
            // constructor leaves.
            if (obj == null) { obj = new global::UserStorageData(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        #endregion
    }
}
