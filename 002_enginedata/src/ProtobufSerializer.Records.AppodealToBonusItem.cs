/*
 * Reads and writes protobuf wire data for the Appodeal network records, artikul records, bonus
 * records and bonus items, plus the storage types that hold them in dictionaries, using
 * protobuf-net's ProtoWriter and ProtoReader. Each Write emits its fields in ascending field
 * number and nests list elements and dictionary pairs as length-delimited sub-items, handing each
 * one to another overload. Each Read loops over field headers until the current message ends. It
 * creates its target on the first field, registers it with NoteObject, skips unmatched field
 * numbers and returns a fresh object for an empty message. Repeated fields are read in runs of
 * consecutive headers and appended to any collection already on the object, so reading into an
 * existing object merges into it. Enum fields go through fixed wire numbers in both directions and
 * throw on any value outside that mapping.
 */
namespace engine.data
{
    public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Static table from System.Type to an int, shared by every instance of this model.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> knownTypes;
        /// <summary>
        /// Writes only the fields that differ from zero, null or false, so a reader must rely on
        /// the constructor's values for anything absent.
        /// </summary>
        static void Write(global::AppodealNetworkData obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted; an instance of a derived class throws before any
            // field is written.
            if (obj.GetType() != typeof(global::AppodealNetworkData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AppodealNetworkData), obj.GetType());
            }
            {
                var value = obj.id;
                // An id of 0 writes nothing.
                if (value != default)
                {
                    // Field 1 as a varint: an id of 300 takes the header byte 0x08 followed by the
                    // two value bytes 0xAC 0x02.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.tag;
                // A null tag is left out, but an empty string is still written, as a zero length.
                if (value != null)
                {
                    // WireType.String marks a length-delimited field; the string follows as UTF-8
                    // after its byte count.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                var value = obj.isDisabled;
                // Because only true gets past this test, field 3 is always a single varint byte of
                // 1 when it is present, and false is never put on the wire.
                if (value == true)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
                }
            }
        }
        /// <summary>
        /// Fills obj, or a new AppodealNetworkData when obj is null, from fields 1 to 3 of the
        /// current message; a field that appears more than once ends with its last value.
        /// </summary>
        static global::AppodealNetworkData Read(global::AppodealNetworkData obj, global::ProtoBuf.ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns 0 once the current message or sub-item is used up, so the
            // loop stops at the boundary that the caller's StartSubItem set.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        // The object is made on the first field rather than before the loop, and
                        // every case repeats this because any field number may come first.
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkData(), reader);
                        }
                        var value = reader.ReadInt32();
                        obj.id = value;
                        break;
                    }
                    case 2:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkData(), reader);
                        }
                        var value = reader.ReadString();
                        // A null string leaves the tag already on the object as it was instead of
                        // clearing it.
                        if (value != null)
                        {
                            obj.tag = value;
                        }
                        break;
                    }
                    case 3:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkData(), reader);
                        }
                        var value = reader.ReadBoolean();
                        obj.isDisabled = value;
                        break;
                    }
                    default:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkData(), reader);
                        }

                        // SkipField consumes the payload of the unmatched field according to its
                        // wire type, so the loop resumes at the next header.
                        reader.SkipField();
                        break;
                    }
                }
            }

            // An empty message never enters the loop. For example, an AppodealNetworkData with id
            // 0, null tag and isDisabled false writes zero bytes and reads back here as a new
            // instance with its constructor's values.
            if (obj is null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkData(), reader);
            }

            return obj;
        }
        /// <summary>
        /// There is no exact-type check here. Each dictionary entry becomes its own field 1 record,
        /// and a null or empty Data writes nothing at all.
        /// </summary>
        static void Write(global::AppodealNetworkStorageData obj, global::ProtoBuf.ProtoWriter writer)
        {
            {
                var value = obj.Data;
                if (value != null)
                {
                    var dictionary = value;
                    foreach (var kv in dictionary)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                        // StartSubItem opens a length-prefixed block, and EndSubItem must close it
                        // with the same token before the next header is written.
                        var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(kv, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
        /// <summary>
        /// Builds Data from field 1 entries and skips every other field number.
        /// </summary>
        static global::AppodealNetworkStorageData Read(global::AppodealNetworkStorageData obj, global::ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkStorageData(), reader);
                        }
                        // Entries are added to the dictionary already on obj when there is one, so
                        // reading into a populated object merges into it.
                        var value = obj.Data;
                        var dict = value;
                        if (value is null)
                        {
                            value = new global::System.Collections.Generic.Dictionary<int, global::AppodealNetworkData>();
                        }

                        // The do/while takes a run of consecutive field 1 headers in one pass.
                        // TryReadFieldHeader advances only when the next header carries the same
                        // number; otherwise the outer loop sees that header. A later field 1 that
                        // is not adjacent comes back into this case and finds the dictionary
                        // already assigned.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            var typedValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Each pair is read into a fresh default value. Adding it through
                            // ICollection<KeyValuePair> onto a Dictionary throws ArgumentException
                            // when the key is already there, whether it came from an earlier entry
                            // or from the dictionary obj already held.
                            var entry = Read(default(global::System.Collections.Generic.KeyValuePair<int, global::AppodealNetworkData>), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::AppodealNetworkData>>)typedValue).Add(entry);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // If Data already held a dictionary, value and dict are the same instance,
                        // so dict becomes null and nothing is reassigned. If Data was null, dict
                        // becomes the new dictionary and is stored below.
                        dict = value == dict ? null : value;

                        {
                            if (dict != null)
                            {
                                obj.Data = dict;
                            }
                        }
                        break;
                    }
                    default:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkStorageData(), reader);
                        }

                        reader.SkipField();
                        break;
                    }
                }
            }

            if (obj is null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::AppodealNetworkStorageData(), reader);
            }

            return obj;
        }
        /// <summary>
        /// Uses the same omission rules as the network record: id, artikulType and maxCount are
        /// left out at their default, the strings at null, and each collection writes one nested
        /// entry per element.
        /// </summary>
        static void Write(global::ArtikulData obj, global::ProtoBuf.ProtoWriter writer)
        {
            // A derived ArtikulData throws here before any field goes out.
            if (obj.GetType() != typeof(global::ArtikulData))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ArtikulData), obj.GetType());
            }
            {
                var value = obj.id;
                if (value != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.artikulType;
                // The field is left out when artikulType equals the enum's default, zero-valued
                // member, and a reader that finds no field 2 keeps the constructor's value.
                if (value != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    // Wire numbers are fixed here and do not come from the enum's own numeric
                    // values: PIXELMON is always 0 and TRAINER always 4. A new ArtikulType member
                    // needs a matching case here and in Read, otherwise writing it throws.
                    switch (value)
                    {
                        case global::ArtikulType.PIXELMON:
                            global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                            break;
                        case global::ArtikulType.KITS:
                            global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                            break;
                        case global::ArtikulType.BONUS_ON_MAP:
                            global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                            break;
                        case global::ArtikulType.CONSUMABLES:
                            global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                            break;
                        case global::ArtikulType.TRAINER:
                            global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                            break;
                        case global::ArtikulType.SKIN: global::ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
                        case global::ArtikulType.INSTRUMENT_FOR_GAME: global::ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
                        default:
                            global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                            break;
                    }
                }
            }
            {
                // title and description are each left out only when null; an empty string still
                // goes out as a zero-length field.
                var value = obj.title;
                if (value != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                var value = obj.description;
                if (value != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                var value = obj.maxCount;
                // A maxCount of 0 writes nothing and reads back as whatever the constructor sets.
                if (value != default)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
                }
            }
            {
                var value = obj.needs;
                if (value != null)
                {
                    var list = value;
                    // A null list and an empty list both write nothing, so after a round trip an
                    // empty needs comes back as the constructor left it.
                    foreach (var item in list)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                        var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                var value = obj.skills;
                if (value != null)
                {
                    var dictionary = value;
                    // skills pairs go out as field 7 in the dictionary's enumeration order, one
                    // nested record per pair.
                    foreach (var kv in dictionary)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                        var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(kv, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                var value = obj.imagePath;
                if (value != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
        }
        /// <summary>
        /// Mirrors the Write above: field numbers 1 to 8 go back to the same members, list and
        /// dictionary fields append to what is already there, and any other number is skipped.
        /// </summary>
        static global::ArtikulData Read(global::ArtikulData obj, global::ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        var value = reader.ReadInt32();
                        obj.id = value;
                        break;
                    }
                    case 2:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        // The wire number is read as a plain Int32 and only then translated, so 4
                        // gives TRAINER and 6 gives INSTRUMENT_FOR_GAME.
                        var value = reader.ReadInt32();
                        // artikulType starts at the default but is only kept for 0 to 6. Any other
                        // value throws before the assignment below.
                        global::ArtikulType artikulType = default;
                        // This is the inverse of the mapping in Write. Any number outside 0 to 6
                        // throws, so an undefined ArtikulType is never produced.
                        switch (value)
                        {
                            case 0:
                                artikulType = global::ArtikulType.PIXELMON;
                                break;
                            case 1:
                                artikulType = global::ArtikulType.KITS;
                                break;
                            case 2:
                                artikulType = global::ArtikulType.BONUS_ON_MAP;
                                break;
                            case 3:
                                artikulType = global::ArtikulType.CONSUMABLES;
                                break;
                            case 4:
                                artikulType = global::ArtikulType.TRAINER;
                                break;
                            case 5: artikulType = global::ArtikulType.SKIN; break;
                            case 6: artikulType = global::ArtikulType.INSTRUMENT_FOR_GAME; break;
                            default:
                                reader.ThrowEnumException(typeof(global::ArtikulType), value);
                                break;
                        }
                        obj.artikulType = artikulType;
                        break;
                    }
                    case 3:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        var value = reader.ReadString();
                        if (value != null)
                        {
                            obj.title = value;
                        }
                        break;
                    }
                    case 4:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        var value = reader.ReadString();
                        if (value != null)
                        {
                            obj.description = value;
                        }
                        break;
                    }
                    case 5:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        var value = reader.ReadInt32();
                        obj.maxCount = value;
                        break;
                    }
                    case 6:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        // needs grows by every NeedData read and an existing list is extended in
                        // place, so reading the same bytes twice into one object leaves each need
                        // in the list twice.
                        var value = obj.needs;
                        var list = value;
                        if (value is null)
                        {
                            value = new global::System.Collections.Generic.List<global::NeedData>();
                        }

                        // Consecutive field 6 headers are read in this one loop, in the same way
                        // as the dictionary runs above.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            var typedValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var need = Read((global::NeedData)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            typedValue.Add(need);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // Only a list made here, because needs was null, is assigned back; an
                        // existing list already holds the new elements.
                        list = value == list ? null : value;

                        {
                            if (list != null)
                            {
                                obj.needs = list;
                            }
                        }
                        break;
                    }
                    case 7:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        // A SkillId key that is repeated, whether in the stream or already in
                        // skills, makes the Add below throw.
                        var value = obj.skills;
                        var dict = value;
                        if (value is null)
                        {
                            value = new global::System.Collections.Generic.Dictionary<global::SkillId, global::SkillData>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            var typedValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var entry = Read(default(global::System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData>), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData>>)typedValue).Add(entry);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // With skills null on entry and two field 7 entries in a row, a single new
                        // dictionary gets both pairs and is assigned once.
                        dict = value == dict ? null : value;

                        {
                            if (dict != null)
                            {
                                obj.skills = dict;
                            }
                        }
                        break;
                    }
                    case 8:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }
                        var value = reader.ReadString();
                        if (value != null)
                        {
                            obj.imagePath = value;
                        }
                        break;
                    }
                    default:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
                        }

                        // A field number this switch does not list is skipped along with its
                        // payload, so the remaining fields still load.
                        reader.SkipField();
                        break;
                    }
                }
            }

            // An empty message still yields a new ArtikulData, never null.
            if (obj is null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulData(), reader);
            }

            return obj;
        }
        /// <summary>
        /// Writes the int-to-ArtikulData map as repeated field 1 records, each a nested pair; a
        /// null map writes nothing and no type check is made.
        /// </summary>
        static void Write(global::ArtikulStorageData obj, global::ProtoBuf.ProtoWriter writer)
        {
            {
                var value = obj.Data;
                if (value != null)
                {
                    var dictionary = value;
                    foreach (var kv in dictionary)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                        var token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(kv, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
        /// <summary>
        /// Reads field 1 runs into Data, creating the dictionary only when obj has none, and skips
        /// any other field number.
        /// </summary>
        static global::ArtikulStorageData Read(global::ArtikulStorageData obj, global::ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulStorageData(), reader);
                        }
                        // Merges into obj.Data when it is present, under the same duplicate-key
                        // rule as the other dictionaries.
                        var value = obj.Data;
                        var dict = value;
                        if (value is null)
                        {
                            value = new global::System.Collections.Generic.Dictionary<int, global::ArtikulData>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            var typedValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var entry = Read(default(global::System.Collections.Generic.KeyValuePair<int, global::ArtikulData>), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::ArtikulData>>)typedValue).Add(entry);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // For three consecutive field 1 entries and a null Data, one new
                        // dictionary receives all three and is assigned once here.
                        dict = value == dict ? null : value;

                        {
                            if (dict != null)
                            {
                                obj.Data = dict;
                            }
                        }
                        break;
                    }
                    default:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulStorageData(), reader);
                        }

                        reader.SkipField();
                        break;
                    }
                }
            }

            if (obj is null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ArtikulStorageData(), reader);
            }

            return obj;
        }
        /// <summary>
        /// Unlike the records above, id, minAmount and maxAmount are written even when zero, so
        /// they are always on the wire; title and the two lists are still left out when null. There
        /// is no exact-type check.
        /// </summary>
        static void Write(global::BonusData obj, global::ProtoBuf.ProtoWriter writer)
        {
            {
                var value = obj.id;
                // A BonusData with id 0 still writes the header 0x08 and a zero varint, two bytes
                // in all.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.title;
                if (value != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(value, writer);
                }
            }
            {
                var value = obj.minAmount;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.maxAmount;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                // Each NeedData becomes its own nested field 5 record.
                var value = obj.needs;
                if (value != null)
                {
                    var list = value;
                    foreach (var item in list)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                        var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            {
                // Each BonusItemData becomes its own nested field 6 record, written by the
                // BonusItemData overload below.
                var value = obj.items;
                if (value != null)
                {
                    var list = value;
                    foreach (var item in list)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                        var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the Write above for fields 1 to 6; lists append to those already on obj, and any
        /// other field number is skipped.
        /// </summary>
        static global::BonusData Read(global::BonusData obj, global::ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
                        }
                        var value = reader.ReadInt32();
                        obj.id = value;
                        break;
                    }
                    case 2:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
                        }
                        var value = reader.ReadString();
                        if (value != null)
                        {
                            obj.title = value;
                        }
                        break;
                    }
                    case 3:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
                        }
                        var value = reader.ReadInt32();
                        obj.minAmount = value;
                        break;
                    }
                    case 4:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
                        }
                        var value = reader.ReadInt32();
                        obj.maxAmount = value;
                        break;
                    }
                    case 5:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
                        }
                        // needs follows the same rule as in ArtikulData: an existing list is
                        // extended in place and a new one is made only when it was null.
                        var value = obj.needs;
                        var list = value;
                        if (value is null)
                        {
                            value = new global::System.Collections.Generic.List<global::NeedData>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            var typedValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var need = Read((global::NeedData)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            typedValue.Add(need);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        list = value == list ? null : value;

                        {
                            if (list != null)
                            {
                                obj.needs = list;
                            }
                        }
                        break;
                    }
                    case 6:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
                        }
                        // The do/while always runs at least once, so entering this case with items
                        // null always ends with a new, non-empty list assigned below.
                        var value = obj.items;
                        var list = value;
                        if (value is null)
                        {
                            value = new global::System.Collections.Generic.List<global::BonusItemData>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            var typedValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var item = Read((global::BonusItemData)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            typedValue.Add(item);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        list = value == list ? null : value;

                        {
                            if (list != null)
                            {
                                obj.items = list;
                            }
                        }
                        break;
                    }
                    default:
                    {
                        if (obj is null)
                        {
                            global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
                        }

                        // A field number this switch does not list, for example 7 and above, is
                        // skipped with its payload.
                        reader.SkipField();
                        break;
                    }
                }
            }

            // An empty message returns a new BonusData, so a null is never handed back to a
            // caller.
            if (obj is null)
            {
                global::ProtoBuf.ProtoReader.NoteObject(obj = new global::BonusData(), reader);
            }

            return obj;
        }
        /// <summary>
        /// Writes all nine scalar fields without any zero test, in field order 1 to 9, then one
        /// field 10 record per need. No exact-type check is made.
        /// </summary>
        static void Write(global::BonusItemData obj, global::ProtoBuf.ProtoWriter writer)
        {
            {
                var value = obj.type;
                // type always gets a header, so TYPE_NONE still costs the header byte 0x08 and a 0
                // varint.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // Stored records hold these numbers, from TYPE_NONE 0 to TYPE_EXP 5. Changing the
                // number of a case changes the meaning of data already saved.
                switch (value)
                {
                    case global::BonusItemType.TYPE_NONE:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case global::BonusItemType.TYPE_ARTIKUL:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case global::BonusItemType.TYPE_MONEY:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case global::BonusItemType.TYPE_BONUS:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;
                    case global::BonusItemType.TYPE_SKILL:
                        global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                        break;
                    case global::BonusItemType.TYPE_EXP:
                        global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                        break;
                }
            }
            {
                var value = obj.artikulId;
                // artikulId, bonusId and skillId are each written whichever type is set, so every
                // item carries all three.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.moneyType;
                // moneyType is written even when it is MONEY_TYPE_NONE, and a value outside the
                // four cases throws midway through the record.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                // MoneyType is stored as NONE 0, COINS 1, GEMS 2 and ESSENTIAL 3, whatever the
                // enum's own values are.
                switch (value)
                {
                    case global::MoneyType.MONEY_TYPE_NONE:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;
                    case global::MoneyType.MONEY_TYPE_COINS:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;
                    case global::MoneyType.MONEY_TYPE_GEMS:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;
                    case global::MoneyType.MONEY_TYPE_ESSENTIAL: global::ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                        break;
                }
            }
            {
                var value = obj.bonusId;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.skillId;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.minAmount;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.maxAmount;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.weight;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                // weight and prob are plain Int32 varints, so a negative value is sign-extended by
                // WriteInt32 and takes ten bytes.
                var value = obj.prob;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
            {
                var value = obj.needs;
                if (value != null)
                {
                    var list = value;
                    foreach (var item in list)
                    {
                        // Each NeedData of the item becomes its own nested field 10 record, and a
                        // null needs list writes nothing.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                        var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                        Write(item, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
    }
}
