/*
 * Converts map, map-reward, map-settings, mode-settings and need records to and from the protocol
 * buffer wire format, using protobuf-net's ProtoReader and ProtoWriter through static Read and
 * Write overloads in this partial class. Every Read loops over field headers and creates the
 * target object the first time any field (or the end of input) is seen. It registers that object
 * with NoteObject, fills members by field number and skips unknown fields, so it never returns
 * null. The record writers emit only members that differ from zero, false or null, so an omitted
 * field leaves the reader's object as it already was. The storage types hold an int-keyed
 * Dictionary whose entries travel as repeated length-delimited sub-items under field 1, each
 * handled by the KeyValuePair overloads of this class. Lists and dictionaries already present on
 * an object being read into are appended to rather than replaced.
 */
namespace engine.data
{
    public sealed partial class ProtobufSerializer
        : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads field numbers 1 to 8 into obj, or into a new MapData when obj is null, and returns
        /// that instance; scalar fields that appear more than once keep the last value read.
        /// </summary>
        private static global::MapData Read(global::MapData obj, global::ProtoBuf.ProtoReader source)
        {
            // Shared by the mode branch only; it is declared at method scope so case 4 can assign
            // it in both arms before storing it.
            global::MapData.ModeType value;

            int num;
            // ReadFieldHeader yields the next field number, or zero once the current message or
            // enclosing sub-item is exhausted, which ends the loop.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // The instance is created lazily when the first field arrives and is
                            // registered with the reader straight away through NoteObject, before
                            // its members are filled; every case repeats this guard because any
                            // field number may come first.
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // A plain int32 varint; if field 1 appears twice, say 3 then 8, id
                            // ends as 8.
                            obj.id = source.ReadInt32();
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // Same overwrite rule as id; no range check is applied to the setting
                            // id.
                            obj.mapDataSettingID = source.ReadInt32();
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // Stored as read; zero is a legal value here and is indistinguishable
                            // from an omitted field.
                            obj.modeDataSettingID = source.ReadInt32();
                            break;
                        }

                    case 4:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            int rawMode;
                            // Only raw value 0 is accepted for the mode. Any other number, for
                            // example 2, is passed to ThrowEnumException together with the enum
                            // type, so whenever the assignment below is reached the member holds
                            // the default of ModeType.
                            if ((rawMode = source.ReadInt32()) != 0)
                            {
                                source.ThrowEnumException(typeof(global::MapData.ModeType), rawMode);
                                value = default(global::MapData.ModeType);
                            }
                            else
                            {
                                value = default(global::MapData.ModeType);
                            }
                            // Both arms leave value at default(ModeType), so an accepted field 4
                            // resets modeType to that default rather than keeping an earlier
                            // value.
                            obj.modeType = value;
                            break;
                        }

                    case 5:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // The member's current list is remembered in newList so a reference
                            // comparison after reading can tell whether a replacement was created.
                            // An existing list is filled in place: rewardIDs [4] plus incoming 7
                            // and 9 becomes [4, 7, 9].
                            System.Collections.Generic.List<int> list = obj.rewardIDs;
                            System.Collections.Generic.List<int> newList;
                            newList = list;
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<int>();
                            }

                            // Unpacked encoding, one varint per header. TryReadFieldHeader
                            // consumes the next header only when it carries this same field
                            // number, so a run of consecutive entries is read in one pass; entries
                            // of the field that appear later re-enter this case and append to the
                            // same list.
                            if (source.WireType != global::ProtoBuf.WireType.String)
                            {
                                int field = source.FieldNumber;
                                do
                                {
                                    list.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(field));
                            }
                            else
                            {
                                // Packed encoding: all varints sit inside one length-delimited
                                // sub-item. HasSubValue reports whether bytes remain before that
                                // sub-item's end, and EndSubItem with the same token returns the
                                // reader to the enclosing MapData message.
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                {
                                    list.Add(source.ReadInt32());
                                }

                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }

                            // Non-null only when the list was created above, for example when
                            // rewardIDs started as null; that fresh list is assigned back, while
                            // an existing list has already received the items directly.
                            newList = (newList == list ? null : list);
                            if (newList != null)
                            {
                                obj.rewardIDs = newList;
                            }

                            break;
                        }

                    case 6:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // Same create-or-append handling as rewardIDs, applied to botIDs; both
                            // packed and unpacked forms are accepted for this field as well.
                            System.Collections.Generic.List<int> list = obj.botIDs;
                            System.Collections.Generic.List<int> newList;
                            newList = list;
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<int>();
                            }

                            if (source.WireType != global::ProtoBuf.WireType.String)
                            {
                                // Consecutive unpacked bot ids are drained here; for example three
                                // headers for field 6 in a row add three ids in one visit to this
                                // case.
                                int field = source.FieldNumber;
                                do
                                {
                                    list.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(field));
                            }
                            else
                            {
                                // The packed form for bot ids; an empty packed block adds nothing
                                // but still assigns a newly created list when botIDs was null.
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                                {
                                    list.Add(source.ReadInt32());
                                }

                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            }

                            // Assigns back only a list built here, so an existing botIDs reference
                            // held elsewhere sees the appended ids.
                            newList = (newList == list ? null : list);
                            if (newList != null)
                            {
                                obj.botIDs = newList;
                            }

                            break;
                        }

                    case 7:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // Spawn-point groups are messages, so there is no packed branch: each
                            // entry is its own length-delimited sub-item, appended in wire order,
                            // with the same create-or-append rule for the member list.
                            System.Collections.Generic.List<global::GroupChestSpawnPoint> list = obj.groupsChestSpawnPoint;
                            System.Collections.Generic.List<global::GroupChestSpawnPoint> newList;
                            newList = list;
                            if (list == null)
                            {
                                list = new global::System.Collections.Generic.List<global::GroupChestSpawnPoint>();
                            }

                            int field = source.FieldNumber;
                            do
                            {
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // Passing null makes the nested reader create and register its own
                                // instance, so each entry yields a distinct GroupChestSpawnPoint
                                // and the method never returns null for an entry.
                                global::GroupChestSpawnPoint item = global::engine.data.ProtobufSerializer.Read((global::GroupChestSpawnPoint)null, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                list.Add(item);
                            }
                            while (source.TryReadFieldHeader(field));
                            // As with the int lists, only a newly created list replaces the
                            // member.
                            newList = (newList == list ? null : list);
                            if (newList != null)
                            {
                                obj.groupsChestSpawnPoint = newList;
                            }

                            break;
                        }

                    case 8:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // Plain int32 varint; values are taken as they arrive without a bound
                            // check.
                            obj.limitNPCs = source.ReadInt32();
                            break;
                        }

                    default:
                        {
                            // Unknown field numbers still create the instance, then SkipField
                            // discards the value for whatever wire type the header declared, so
                            // data with extra fields can be read without failing.
                            if (obj == null)
                            {
                                obj = new global::MapData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            // A message with no fields at all leaves obj null after the loop; creating it here
            // means empty input still produces a default MapData.
            if (obj == null)
            {
                obj = new global::MapData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// Writes finishRaceTime as field 1 (fixed32 float) and the two bonus ids as varint fields
        /// 2 and 3, each only when non-zero; a record with all three at zero writes no bytes.
        /// </summary>
        private static void Write(global::MapRewardData obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact MapRewardData type is accepted; a subclass instance is handed to
            // ThrowUnexpectedSubtype before any field is written.
            if (obj.GetType() != typeof(global::MapRewardData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MapRewardData), obj.GetType());
            }

            float value;
            // The float test uses != 0f, so -0f compares equal to zero and is skipped, while NaN
            // never equals zero and is written.
            if ((value = obj.finishRaceTime) != 0f)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(value, dest);
            }

            int bonusId;
            // An id of 0 is omitted, so a reader filling an existing object keeps its previous
            // bonusId rather than resetting it.
            if ((bonusId = obj.bonusId) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(bonusId, dest);
            }

            int extraBonusId;
            if ((extraBonusId = obj.extraBonusId) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(extraBonusId, dest);
            }
        }

        /// <summary>
        /// Counterpart of the writer above: field 1 is read as a 32-bit float and fields 2 and 3 as
        /// int32 varints.
        /// </summary>
        private static global::MapRewardData Read(global::MapRewardData obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapRewardData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // ReadSingle pairs with the fixed32 header the writer uses for this
                            // field.
                            obj.finishRaceTime = source.ReadSingle();
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapRewardData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            obj.bonusId = source.ReadInt32();
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapRewardData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            obj.extraBonusId = source.ReadInt32();
                            break;
                        }

                    default:
                        {
                            // Unknown fields are discarded after the instance exists, matching the
                            // MapData reader.
                            if (obj == null)
                            {
                                obj = new global::MapRewardData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            // Keeps the never-null result for an empty reward message.
            if (obj == null)
            {
                obj = new global::MapRewardData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// A null Data writes nothing, and an empty dictionary produces the same empty output, so a
        /// reader cannot tell the two apart and leaves its Data untouched in both cases.
        /// </summary>
        private static void Write(global::MapRewardStorageData obj, global::ProtoBuf.ProtoWriter dest)
        {
            System.Collections.Generic.Dictionary<int, global::MapRewardData> value;
            if ((value = obj.Data) == null)
            {
                return;
            }

            // Entries follow dictionary enumeration order; each one becomes a separate field-1
            // item rather than one packed block.
            foreach (System.Collections.Generic.KeyValuePair<int, global::MapRewardData> pair in value)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // StartSubItem with a null instance opens a length-prefixed block; the
                // KeyValuePair overload writes key and value inside it and EndSubItem closes it so
                // the block length is recorded.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                global::engine.data.ProtobufSerializer.Write(pair, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Rebuilds Data from repeated field-1 entries; when obj already has a Data dictionary the
        /// entries are added to it.
        /// </summary>
        private static global::MapRewardStorageData Read(global::MapRewardStorageData obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapRewardStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // Same reference trick as the MapData lists: the original dictionary
                            // is kept so only a newly created one is assigned back.
                            System.Collections.Generic.Dictionary<int, global::MapRewardData> dictionary = obj.Data;
                            System.Collections.Generic.Dictionary<int, global::MapRewardData> newDictionary;
                            newDictionary = dictionary;
                            if (dictionary == null)
                            {
                                dictionary = new global::System.Collections.Generic.Dictionary<int, global::MapRewardData>();
                            }

                            // The first entry's header was already consumed by the outer loop, so
                            // the do-while body always runs at least once before checking for
                            // another field-1 header.
                            int field = source.FieldNumber;
                            do
                            {
                                // KeyValuePair is a struct, so the default pair is only a starting
                                // value and the pair reader's return value carries the decoded key
                                // and value.
                                global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData> empty = default(global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData>);
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData> pair = global::engine.data.ProtobufSerializer.Read(empty, source);
                                // After the entry's sub-item is closed, the pair is added through
                                // ICollection<KeyValuePair>.Add, which for Dictionary throws
                                // ArgumentException on a repeated key, for example two entries
                                // with key 5 in one stream or a key already present in an existing
                                // Data.
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::MapRewardData>>)dictionary).Add(pair);
                            }
                            while (source.TryReadFieldHeader(field));
                            // Non-null only when Data started as null and a dictionary was created
                            // above.
                            newDictionary = (newDictionary == dictionary ? null : dictionary);
                            if (newDictionary != null)
                            {
                                obj.Data = newDictionary;
                            }

                            break;
                        }

                    default:
                        {
                            // Other field numbers are skipped once the storage object exists.
                            if (obj == null)
                            {
                                obj = new global::MapRewardStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            if (obj == null)
            {
                obj = new global::MapRewardStorageData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// Writes title and sceneName as string fields 1 and 2, skipping only nulls; an empty
        /// string is not null and is still written as a zero-length field.
        /// </summary>
        private static void Write(global::MapSettingsData obj, global::ProtoBuf.ProtoWriter dest)
        {
            if (obj.GetType() != typeof(global::MapSettingsData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MapSettingsData), obj.GetType());
            }

            string value;
            // The empty branch skips a null title without leaving the method, so sceneName is
            // still written.
            if ((value = obj.title) == null)
            {
            }
            else
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(value, dest);
            }

            string sceneName;
            // Returning here on a null sceneName is enough because it is the last field written.
            if ((sceneName = obj.sceneName) == null)
            {
                return;
            }

            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(sceneName, dest);
        }

        /// <summary>
        /// Reads title (1) and sceneName (2); either one missing from the stream keeps the value
        /// already on obj.
        /// </summary>
        private static global::MapSettingsData Read(global::MapSettingsData obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapSettingsData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            string value;
                            // The null test means a null from ReadString does not overwrite an
                            // existing title.
                            if ((value = source.ReadString()) != null)
                            {
                                obj.title = value;
                            }

                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapSettingsData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            string sceneName;
                            // Same guard as the title; a zero-length string on the wire is stored
                            // as an empty sceneName.
                            if ((sceneName = source.ReadString()) != null)
                            {
                                obj.sceneName = sceneName;
                            }

                            break;
                        }

                    default:
                        {
                            // Unknown fields are skipped after the object is created, as in the
                            // other readers.
                            if (obj == null)
                            {
                                obj = new global::MapSettingsData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            if (obj == null)
            {
                obj = new global::MapSettingsData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// Uses the same entry layout as the reward storage: every int-keyed MapSettingsData pair
        /// becomes one length-delimited field-1 sub-item, and a null Data writes nothing.
        /// </summary>
        private static void Write(global::MapSettingsStorageData obj, global::ProtoBuf.ProtoWriter dest)
        {
            System.Collections.Generic.Dictionary<int, global::MapSettingsData> value;
            if ((value = obj.Data) == null)
            {
                return;
            }

            foreach (System.Collections.Generic.KeyValuePair<int, global::MapSettingsData> pair in value)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                global::engine.data.ProtobufSerializer.Write(pair, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Mirror of the settings-storage writer; a null Data is replaced by a new dictionary only
        /// when at least one field-1 entry arrives, and duplicate keys end in the Dictionary add
        /// exception.
        /// </summary>
        private static global::MapSettingsStorageData Read(global::MapSettingsStorageData obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapSettingsStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            System.Collections.Generic.Dictionary<int, global::MapSettingsData> dictionary = obj.Data;
                            System.Collections.Generic.Dictionary<int, global::MapSettingsData> newDictionary;
                            newDictionary = dictionary;
                            if (dictionary == null)
                            {
                                dictionary = new global::System.Collections.Generic.Dictionary<int, global::MapSettingsData>();
                            }

                            // Consumes consecutive field-1 entries; entries separated by other
                            // fields re-enter this case and add to the same dictionary.
                            int field = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData> empty = default(global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData>);
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData> pair = global::engine.data.ProtobufSerializer.Read(empty, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::MapSettingsData>>)dictionary).Add(pair);
                            }
                            while (source.TryReadFieldHeader(field));
                            // An existing Data is kept by reference and only a newly created one
                            // is stored.
                            newDictionary = (newDictionary == dictionary ? null : dictionary);
                            if (newDictionary != null)
                            {
                                obj.Data = newDictionary;
                            }

                            break;
                        }

                    default:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapSettingsStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            // A stream with no fields still yields a new, registered MapSettingsStorageData.
            if (obj == null)
            {
                obj = new global::MapSettingsStorageData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// Each int-keyed MapData entry is written as a field-1 sub-item through the pair overload;
        /// nothing is emitted when Data is null or empty.
        /// </summary>
        private static void Write(global::MapStorageData obj, global::ProtoBuf.ProtoWriter dest)
        {
            System.Collections.Generic.Dictionary<int, global::MapData> value;
            if ((value = obj.Data) == null)
            {
                return;
            }

            foreach (System.Collections.Generic.KeyValuePair<int, global::MapData> pair in value)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                global::engine.data.ProtobufSerializer.Write(pair, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Same dictionary-filling pattern as the other storage readers, here with MapData values;
        /// with no field-1 entries at all, Data stays as the instance had it.
        /// </summary>
        private static global::MapStorageData Read(global::MapStorageData obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            System.Collections.Generic.Dictionary<int, global::MapData> dictionary = obj.Data;
                            System.Collections.Generic.Dictionary<int, global::MapData> newDictionary;
                            newDictionary = dictionary;
                            if (dictionary == null)
                            {
                                dictionary = new global::System.Collections.Generic.Dictionary<int, global::MapData>();
                            }

                            // All consecutive map entries are read here, one sub-item per pair.
                            int field = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.KeyValuePair<int, global::MapData> empty = default(global::System.Collections.Generic.KeyValuePair<int, global::MapData>);
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                global::System.Collections.Generic.KeyValuePair<int, global::MapData> pair = global::engine.data.ProtobufSerializer.Read(empty, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::MapData>>)dictionary).Add(pair);
                            }
                            while (source.TryReadFieldHeader(field));
                            // Assigns the dictionary only when it was created in this case.
                            newDictionary = (newDictionary == dictionary ? null : dictionary);
                            if (newDictionary != null)
                            {
                                obj.Data = newDictionary;
                            }

                            break;
                        }

                    default:
                        {
                            if (obj == null)
                            {
                                obj = new global::MapStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            // An empty map storage message still returns a registered instance.
            if (obj == null)
            {
                obj = new global::MapStorageData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// Writes the three int limits as varint fields 1 to 3, each omitted at 0; negative values
        /// are still written, and a negative int32 varint such as -1 takes ten bytes.
        /// </summary>
        private static void Write(global::ModeSettingsData obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Exact-type check, as in the reward and map-settings writers.
            if (obj.GetType() != typeof(global::ModeSettingsData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ModeSettingsData), obj.GetType());
            }

            int value;
            if ((value = obj.limitTime) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }

            int limitStartTime;
            if ((limitStartTime = obj.limitStartTime) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(limitStartTime, dest);
            }

            int limitPlayers;
            if ((limitPlayers = obj.limitPlayers) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(limitPlayers, dest);
            }
        }

        /// <summary>
        /// Reads the three limits; a field missing from the stream leaves that member as it was on
        /// obj or as a new instance's constructor set it.
        /// </summary>
        private static global::ModeSettingsData Read(global::ModeSettingsData obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                obj = new global::ModeSettingsData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            // Later duplicates of field 1 overwrite earlier ones.
                            obj.limitTime = source.ReadInt32();
                            break;
                        }

                    case 2:
                        {
                            if (obj == null)
                            {
                                obj = new global::ModeSettingsData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            obj.limitStartTime = source.ReadInt32();
                            break;
                        }

                    case 3:
                        {
                            if (obj == null)
                            {
                                obj = new global::ModeSettingsData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            obj.limitPlayers = source.ReadInt32();
                            break;
                        }

                    // Unknown fields are consumed so the loop can continue to the next header.
                    default:
                        {
                            if (obj == null)
                            {
                                obj = new global::ModeSettingsData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            if (obj == null)
            {
                obj = new global::ModeSettingsData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// Same layout as the other storage writers, for ModeSettingsData values keyed by int.
        /// </summary>
        private static void Write(global::ModeSettingsStorageData obj, global::ProtoBuf.ProtoWriter dest)
        {
            System.Collections.Generic.Dictionary<int, global::ModeSettingsData> value;
            if ((value = obj.Data) == null)
            {
                return;
            }

            foreach (System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData> pair in value)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                global::engine.data.ProtobufSerializer.Write(pair, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Fills Data from field-1 entries in the same create-or-add way as the other storage
        /// readers; a key that repeats raises the Dictionary add exception.
        /// </summary>
        private static global::ModeSettingsStorageData Read(global::ModeSettingsStorageData obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null)
                            {
                                obj = new global::ModeSettingsStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            System.Collections.Generic.Dictionary<int, global::ModeSettingsData> dictionary = obj.Data;
                            System.Collections.Generic.Dictionary<int, global::ModeSettingsData> newDictionary;
                            newDictionary = dictionary;
                            if (dictionary == null)
                            {
                                dictionary = new global::System.Collections.Generic.Dictionary<int, global::ModeSettingsData>();
                            }

                            // The do-while drains consecutive mode-setting entries before
                            // returning to the outer switch.
                            int field = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData> empty = default(global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData>);
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData> pair = global::engine.data.ProtobufSerializer.Read(empty, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::ModeSettingsData>>)dictionary).Add(pair);
                            }
                            while (source.TryReadFieldHeader(field));
                            // Only a freshly created dictionary is stored back on the object.
                            newDictionary = (newDictionary == dictionary ? null : dictionary);
                            if (newDictionary != null)
                            {
                                obj.Data = newDictionary;
                            }

                            break;
                        }

                    default:
                        {
                            if (obj == null)
                            {
                                obj = new global::ModeSettingsStorageData();
                                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                            }

                            source.SkipField();
                            break;
                        }
                }
            }

            // Keeps the never-null result for an empty stream.
            if (obj == null)
            {
                obj = new global::ModeSettingsStorageData();
                global::ProtoBuf.ProtoReader.NoteObject(obj, source);
            }

            return obj;
        }

        /// <summary>
        /// Writes the need type as field 1, the level range as varint fields 2 and 3, four time
        /// bounds as fixed64 doubles in fields 4 to 7, payFlag as field 8 and artikulId and count
        /// as varint fields 9 and 10, each only when it differs from its default.
        /// </summary>
        private static void Write(global::NeedData obj, global::ProtoBuf.ProtoWriter dest)
        {
            global::NeedTypes value;
            // The test is against the enum's underlying zero, so a member whose value is 0, if
            // any, is never written. The switch then maps each member to a fixed wire number from
            // 0 to 7 regardless of its underlying value.
            if ((value = obj.type) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                switch (value)
                {
                    case global::NeedTypes.LEVEL:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::NeedTypes.SKILL:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::NeedTypes.ARTIKUL:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::NeedTypes.DATA:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case global::NeedTypes.PAYMENT_USER:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case global::NeedTypes.DATA_REGISTRATION:
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case global::NeedTypes.TIER:
                        global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case global::NeedTypes.BLOCK_ARTIKUL:
                        global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    // Any value outside the eight listed members, such as an int cast to
                    // NeedTypes, is passed to ThrowEnumException after the field header has
                    // already been written.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                        break;
                }
            }

            int levelMin;
            // Levels use plain int32 varints; a bound of 0 is omitted and reads back as whatever
            // the target held.
            if ((levelMin = obj.levelMin) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(levelMin, dest);
            }

            int levelMax;
            if ((levelMax = obj.levelMax) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(levelMax, dest);
            }

            double fromDateTime;
            // Each time bound costs eight bytes when present; 0.0 and -0.0 are skipped, while NaN
            // is written.
            if ((fromDateTime = obj.fromDateTime) != 0.0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed64, dest);
                global::ProtoBuf.ProtoWriter.WriteDouble(fromDateTime, dest);
            }

            double toDateTime;
            if ((toDateTime = obj.toDateTime) != 0.0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed64, dest);
                global::ProtoBuf.ProtoWriter.WriteDouble(toDateTime, dest);
            }

            double fromRegTime;
            if ((fromRegTime = obj.fromRegTime) != 0.0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed64, dest);
                global::ProtoBuf.ProtoWriter.WriteDouble(fromRegTime, dest);
            }

            double toRegTime;
            if ((toRegTime = obj.toRegTime) != 0.0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed64, dest);
                global::ProtoBuf.ProtoWriter.WriteDouble(toRegTime, dest);
            }

            bool payFlag;
            // The flag is written only when true, since false is what an omitted field represents.
            if ((payFlag = obj.payFlag) != false)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(payFlag, dest);
            }

            int artikulId;
            // An artikulId of 0 is omitted; count below follows the same rule.
            if ((artikulId = obj.artikulId) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(artikulId, dest);
            }

            int count;
            if ((count = obj.count) != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(count, dest);
            }
        }
    }
}
