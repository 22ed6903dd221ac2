/*
 * Converts game data records between objects and the protobuf wire format through static Read and
 * Write methods per record type on the shared ProtobufSerializer type model. Each Read loops over
 * field headers until the reader reports zero. It creates its instance on the first field, or at
 * the end if none came, registers it with the reader, and routes each field number through a
 * nested chain of inequality tests to the member it fills. Each Write emits fields in ascending
 * number, and writes list and dictionary members as one length-delimited sub-message per element
 * between a StartSubItem and EndSubItem token pair. Collection readers append to any collection
 * already on the target and take consecutive entries with the same field number in one pass.
 */
namespace engine.data {
    using System;
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System.Collections.Generic;

    public sealed partial class ProtobufSerializer : TypeModel {
        /// <summary>
        /// Fills a SettingsData from the reader, reading fields 1 to 13 as 32-bit integers into the
        /// settings properties. If a non-null instance is passed in, it is updated in place.
        /// Otherwise one is created on demand. The result is never null.
        /// </summary>
        private static  global::SettingsData Read(global:: SettingsData value, ProtoReader source) {
            int field;
            // ReadFieldHeader returns zero at the end of the current message or sub-item, which
            // ends the loop. Each pass handles one field. A field number that appears twice simply
            // overwrites, so the last value on the wire wins.
            while ((field = source.ReadFieldHeader()) > 0) {
                // Each not-equal test falls through to the next, and the else branch of the test
                // for N handles field N. The bottom-most else therefore handles field 1
                // (StartBonusID). For example, field 3 passes the tests for 1 and 2, fails the
                // test for 3, and lands in the CubesCntForAds branch.
                if (field != 1) {
                    if (field != 2) {
                        if (field != 3) {
                            if (field != 4) {
                                if (field != 5) {
                                    if (field != 6) {
                                        if (field != 7) {
                                            if (field != 8) {
                                                if (field != 9) {
                                                    if (field != 10) {
                                                        if (field != 11) {
                                                            if (field != 12) {
                                                                if (field != 13) {
                                                                    // Reached for every field number outside 1 to 13.
                                                                    // Those go to ReadExtensionField rather than being
                                                                    // dropped with SkipField as the SkillData and
                                                                    // TrainerData readers below do.
                                                                    if (value == null) {
                                                                        value = new  global::SettingsData();
                                                                        // The new instance is registered with the reader
                                                                        // before any member is set, in the same way in every
                                                                        // branch.
                                                                        ProtoReader.NoteObject(value, source);
                                                                    }
                                                                    ReadExtensionField(value, field, source);
                                                                } else {
                                                                    if (value == null) {
                                                                        value = new  global::SettingsData();
                                                                        ProtoReader.NoteObject(value, source);
                                                                    }
                                                                    // No SignedVariant hint precedes this read, unlike
                                                                    // SkillData's integer fields. A varint here is
                                                                    // therefore taken as a plain value, not
                                                                    // zigzag-decoded.
                                                                    int lureBonusForADS = source.ReadInt32();
                                                                    value.LureBonusForADS = lureBonusForADS;
                                                                }
                                                            } else {
                                                                if (value == null) {
                                                                    value = new  global::SettingsData();
                                                                    ProtoReader.NoteObject(value, source);
                                                                }
                                                                int pixelmonsCnt = source.ReadInt32();
                                                                value.PixelmonsCnt = pixelmonsCnt;
                                                            }
                                                        } else {
                                                            if (value == null) {
                                                                value = new  global::SettingsData();
                                                                ProtoReader.NoteObject(value, source);
                                                            }
                                                            int firstSpawnMonsBonusID = source.ReadInt32();
                                                            value.FirstSpawnMonsBonusID = firstSpawnMonsBonusID;
                                                        }
                                                    } else {
                                                        if (value == null) {
                                                            value = new  global::SettingsData();
                                                            ProtoReader.NoteObject(value, source);
                                                        }
                                                        int spawnMonsTrashBonusID = source.ReadInt32();
                                                        value.SpawnMonsTrashBonusID = spawnMonsTrashBonusID;
                                                    }
                                                } else {
                                                    if (value == null) {
                                                        value = new  global::SettingsData();
                                                        ProtoReader.NoteObject(value, source);
                                                    }
                                                    int cubesCntForAdPoint = source.ReadInt32();
                                                    value.CubesCntForAdPoint = cubesCntForAdPoint;
                                                }
                                            } else {
                                                if (value == null) {
                                                    value = new  global::SettingsData();
                                                    ProtoReader.NoteObject(value, source);
                                                }
                                                int trainerSmallBonusID = source.ReadInt32();
                                                value.TrainerSmallBonusID = trainerSmallBonusID;
                                            }
                                        } else {
                                            if (value == null) {
                                                value = new  global::SettingsData();
                                                ProtoReader.NoteObject(value, source);
                                            }
                                            int spawnMonsSmallBonusID = source.ReadInt32();
                                            value.SpawnMonsSmallBonusID = spawnMonsSmallBonusID;
                                        }
                                    } else {
                                        if (value == null) {
                                            value = new  global::SettingsData();
                                            ProtoReader.NoteObject(value, source);
                                        }
                                        int fightBonusID = source.ReadInt32();
                                        value.FightBonusID = fightBonusID;
                                    }
                                } else {
                                    if (value == null) {
                                        value = new  global::SettingsData();
                                        ProtoReader.NoteObject(value, source);
                                    }
                                    int trainerBonusID = source.ReadInt32();
                                    value.TrainerBonusID = trainerBonusID;
                                }
                            } else {
                                if (value == null) {
                                    value = new  global::SettingsData();
                                    ProtoReader.NoteObject(value, source);
                                }
                                int botPixelMonBonusID = source.ReadInt32();
                                value.BotPixelMonBonusID = botPixelMonBonusID;
                            }
                        } else {
                            if (value == null) {
                                value = new  global::SettingsData();
                                ProtoReader.NoteObject(value, source);
                            }
                            int cubesCntForAds = source.ReadInt32();
                            value.CubesCntForAds = cubesCntForAds;
                        }
                    } else {
                        if (value == null) {
                            value = new  global::SettingsData();
                            ProtoReader.NoteObject(value, source);
                        }
                        int spawnMonsBonusID = source.ReadInt32();
                        value.SpawnMonsBonusID = spawnMonsBonusID;
                    }
                } else {
                    if (value == null) {
                        value = new  global::SettingsData();
                        ProtoReader.NoteObject(value, source);
                    }
                    int startBonusID = source.ReadInt32();
                    value.StartBonusID = startBonusID;
                }
            }
            // An empty message never enters the loop, so a default SettingsData is created here.
            // Callers always get an object back, never null.
            if (value == null) {
                value = new  global::SettingsData();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Serialises a SkillData. Zero numbers and null references are left out entirely, and a
        /// reader leaves the matching member at whatever value the target already holds.
        /// </summary>
        private static void Write(global:: SkillData value, ProtoWriter dest) {
            int intValSum = value.intValSum;
            if ((intValSum != 0)) {
                // SignedVariant makes the integer zigzag-encoded, so small negatives stay short.
                // For example, -3 is written as the varint 5 in one byte instead of ten. The
                // reader must apply the same hint to get -3 back.
                ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(intValSum, dest);
            }
            int intValMult = value.intValMult;
            if ((intValMult != 0)) {
                ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, dest);
                ProtoWriter.WriteInt32(intValMult, dest);
            }
            float floatValSum = value.floatValSum;
            if ((floatValSum != 0)) {
                // Floats go out as four fixed bytes. The zero test also skips negative zero, since
                // it compares equal to 0. A NaN compares unequal and is written.
                ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(floatValSum, dest);
            }
            float floatValMult = value.floatValMult;
            if ((floatValMult != 0)) {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(floatValMult, dest);
            }
            string strVal = value.strVal;
            // Only null is skipped. An empty string is still written, as a zero-length field.
            if ((strVal != null)) {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(strVal, dest);
            }
            List<global::NeedData> needs = value.needs;
            // Each list element becomes its own field 6 entry, not a packed block. An empty list
            // writes nothing, so after reading, the target's needs member keeps its prior value,
            // which is null for a freshly created SkillData.
            if ((needs != null)) {
                List<global::NeedData>.Enumerator enumerator = needs.GetEnumerator();
                while (enumerator.MoveNext()) {
                    global::NeedData need = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                    // The token from StartSubItem must be passed back to EndSubItem after the
                    // element's fields are written, so the writer can close the length-delimited
                    // block for this element before the next header.
                    SubItemToken token = ProtoWriter.StartSubItem(need, dest);
                    ProtobufSerializer.Write(need, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            string title = value.title;
            if ((title != null)) {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(title, dest);
            }
        }
        /// <summary>
        /// Reads a SkillData written by the Write above. Integer fields 1 and 2 are zigzag-decoded,
        /// floats are read as fixed 32-bit values, and any unknown field number is skipped and
        /// lost.
        /// </summary>
        private static global:: SkillData Read(global:: SkillData value, ProtoReader source) {
            int field;
            while ((field = source.ReadFieldHeader()) > 0) {
                if (field != 1) {
                    if (field != 2) {
                        if (field != 3) {
                            if (field != 4) {
                                if (field != 5) {
                                    if (field != 6) {
                                        if (field != 7) {
                                            if (value == null) {
                                                value = new  global::SkillData();
                                                ProtoReader.NoteObject(value, source);
                                            }
                                            // Unknown fields are discarded here. Nothing is kept
                                            // for a later write, so a round trip drops them.
                                            source.SkipField();
                                        } else {
                                            if (value == null) {
                                                value = new  global::SkillData();
                                                ProtoReader.NoteObject(value, source);
                                            }
                                            string title = source.ReadString();
                                            // A null result from ReadString leaves the existing
                                            // title untouched instead of clearing it.
                                            if ((title != null)) {
                                                value.title = title;
                                            }
                                        }
                                    } else {
                                        if (value == null) {
                                            value = new  global::SkillData();
                                            ProtoReader.NoteObject(value, source);
                                        }
                                        // An existing list on the target is kept and appended to.
                                        // A new list is created only when the target has none.
                                        List<global::NeedData> needs = value.needs;
                                        List<global::NeedData> oldNeeds = needs;
                                        if ((needs == null)) {
                                            needs = new List<global::NeedData>();
                                        }
                                        // The current field number is remembered so the loop below
                                        // can keep consuming further entries of the same repeated
                                        // field.
                                        int needsField = source.FieldNumber;
                                        do {
                                            SubItemToken token = ProtoReader.StartSubItem(source);
                                            // Passing null makes the NeedData reader build a fresh
                                            // element for every sub-message, instead of merging
                                            // into an existing one.
                                            global::NeedData need = ProtobufSerializer.Read(( global::NeedData )null, source);
                                            // EndSubItem must receive the token from the matching
                                            // StartSubItem. This returns the reader to the
                                            // enclosing SkillData message, positioned after this
                                            // element.
                                            ProtoReader.EndSubItem(token, source);
                                            needs.Add(need);
                                        } while (source.TryReadFieldHeader(needsField));
                                        // The list is assigned back only when it was newly
                                        // created. An existing list was already filled in place.
                                        // For example, a target holding two needs plus three on
                                        // the wire ends with five in the same list.
                                        needs = ((oldNeeds != needs) ? needs : null);
                                        if ((needs != null)) {
                                            value.needs = needs;
                                        }
                                    }
                                } else {
                                    if (value == null) {
                                        value = new  global::SkillData();
                                        ProtoReader.NoteObject(value, source);
                                    }
                                    string strVal = source.ReadString();
                                    if ((strVal != null)) {
                                        value.strVal = strVal;
                                    }
                                }
                            } else {
                                if (value == null) {
                                    value = new  global::SkillData();
                                    ProtoReader.NoteObject(value, source);
                                }
                                float floatValMult = source.ReadSingle();
                                value.floatValMult = floatValMult;
                            }
                        } else {
                            if (value == null) {
                                value = new  global::SkillData();
                                ProtoReader.NoteObject(value, source);
                            }
                            float floatValSum = source.ReadSingle();
                            value.floatValSum = floatValSum;
                        }
                    } else {
                        if (value == null) {
                            value = new  global::SkillData();
                            ProtoReader.NoteObject(value, source);
                        }
                        // The hint turns the plain varint into a zigzag decode, so the wire value
                        // 5 written for -3 reads back as -3. Without it, the value would come back
                        // as 5.
                        source.Hint(WireType.SignedVariant);
                        int intValMult = source.ReadInt32();
                        value.intValMult = intValMult;
                    }
                } else {
                    if (value == null) {
                        value = new  global::SkillData();
                        ProtoReader.NoteObject(value, source);
                    }
                    source.Hint(WireType.SignedVariant);
                    int intValSum = source.ReadInt32();
                    value.intValSum = intValSum;
                }
            }
            if (value == null) {
                value = new  global::SkillData();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Serialises a TrainerData with fields 1 to 4. Zero and null values are omitted. The value
        /// must be exactly TrainerData, and a subclass instance is rejected before anything is
        /// written.
        /// </summary>
        private static void Write(global:: TrainerData value, ProtoWriter dest) {
            // The exact-type comparison means even a derived type of TrainerData is refused
            // through ThrowUnexpectedSubtype, since its extra members would have no place in this
            // layout.
            if ((value.GetType() != typeof( global::TrainerData ))) {
                TypeModel.ThrowUnexpectedSubtype(typeof( global::TrainerData ), value.GetType());
            }
            int id = value.id;
            if ((id != 0)) {
                // A plain Variant is used here, not SignedVariant. A negative id therefore takes
                // ten bytes under standard protobuf varint encoding, and the reader must not
                // zigzag-decode it.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(id, dest);
            }
            string prefabName = value.prefabName;
            if ((prefabName != null)) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(prefabName, dest);
            }
            string title = value.title;
            if ((title != null)) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(title, dest);
            }
            float lifeTimeOnMap = value.lifeTimeOnMap;
            // A zero lifetime is not written, so it reads back as whatever the target already
            // held, zero for a new object.
            if ((lifeTimeOnMap != 0)) {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(lifeTimeOnMap, dest);
            }
        }
        /// <summary>
        /// Reads a TrainerData. Fields 1 to 4 fill id, prefabName, title and lifeTimeOnMap, and any
        /// other field number is skipped.
        /// </summary>
        private static global:: TrainerData Read(global:: TrainerData value, ProtoReader source) {
            int field;
            while ((field = source.ReadFieldHeader()) > 0) {
                if (field != 1) {
                    if (field != 2) {
                        if (field != 3) {
                            if (field != 4) {
                                if (value == null) {
                                    value = new  global::TrainerData();
                                    ProtoReader.NoteObject(value, source);
                                }
                                source.SkipField();
                            } else {
                                if (value == null) {
                                    value = new  global::TrainerData();
                                    ProtoReader.NoteObject(value, source);
                                }
                                float lifeTimeOnMap = source.ReadSingle();
                                value.lifeTimeOnMap = lifeTimeOnMap;
                            }
                        } else {
                            if (value == null) {
                                value = new  global::TrainerData();
                                ProtoReader.NoteObject(value, source);
                            }
                            string title = source.ReadString();
                            if ((title != null)) {
                                value.title = title;
                            }
                        }
                    } else {
                        if (value == null) {
                            value = new  global::TrainerData();
                            ProtoReader.NoteObject(value, source);
                        }
                        string prefabName = source.ReadString();
                        if ((prefabName != null)) {
                            value.prefabName = prefabName;
                        }
                    }
                } else {
                    if (value == null) {
                        value = new  global::TrainerData();
                        ProtoReader.NoteObject(value, source);
                    }
                    // No hint is given here, matching the plain Variant used by the writer for id.
                    int id = source.ReadInt32();
                    value.id = id;
                }
            }
            if (value == null) {
                value = new  global::TrainerData();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Serialises the storage's id-to-trainer dictionary as repeated field 1. Each key-value
        /// pair is a separate sub-message, and a null dictionary writes nothing.
        /// </summary>
        private static void Write(global:: TraineStorageData value, ProtoWriter dest) {
            Dictionary<int, global::TrainerData> Data = value.Data;
            if ((Data != null)) {
                Dictionary<int, global::TrainerData>.Enumerator enumerator = Data.GetEnumerator();
                while (enumerator.MoveNext()) {
                    KeyValuePair<int, global::TrainerData> entry = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    // No object is passed to StartSubItem, as the entry is a value-type pair
                    // rather than a tracked reference.
                    SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                    // The call resolves to the key-value-pair Write overload by the type of entry.
                    // That overload lays out the key and the TrainerData inside the sub-message.
                    ProtobufSerializer.Write(entry, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Reads the trainer storage. Repeated field 1 entries are merged into its Data dictionary,
        /// and any other field number is skipped.
        /// </summary>
        private static global:: TraineStorageData Read(global:: TraineStorageData value, ProtoReader source) {
            int field;
            while ((field = source.ReadFieldHeader()) > 0) {
                if (field != 1) {
                    if (value == null) {
                        value = new  global::TraineStorageData();
                        ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                } else {
                    if (value == null) {
                        value = new  global::TraineStorageData();
                        ProtoReader.NoteObject(value, source);
                    }
                    // An existing dictionary on the target is reused and added to. A new one is
                    // made only when Data is null.
                    Dictionary<int, global::TrainerData> Data = value.Data;
                    Dictionary<int, global::TrainerData> oldData = Data;
                    if ((Data == null)) {
                        Data = new Dictionary<int, global::TrainerData>();
                    }
                    int dataField = source.FieldNumber;
                    do {
                        // A default pair is handed to the pair reader as its starting value. The
                        // filled pair it returns is what gets added.
                        KeyValuePair<int, global::TrainerData> pair = default(KeyValuePair<int, global::TrainerData>);
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        KeyValuePair<int, global::TrainerData> entry = ProtobufSerializer.Read(pair, source);
                        // After the sub-item closes, the entry is added through the ICollection
                        // Add method, which throws ArgumentException for a key already present.
                        // This includes keys already in a reused dictionary. A duplicate key on
                        // the wire therefore fails rather than overwriting.
                        ProtoReader.EndSubItem(token, source);
                        ((ICollection<KeyValuePair<int, global::TrainerData>>)Data).Add(entry);
                    } while (source.TryReadFieldHeader(dataField));
                    // As with lists, the dictionary is assigned back only when it was created
                    // here, since a reused one was filled in place.
                    Data = ((oldData != Data) ? Data : null);
                    if ((Data != null)) {
                        value.Data = Data;
                    }
                }
            }
            if (value == null) {
                value = new  global::TraineStorageData();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Serialises a User with fields 1 to 8, followed by any extension data. Zero numbers, null
        /// strings, a null money dictionary and a false isPayment are all omitted.
        /// </summary>
        private static void Write(global:: User value, ProtoWriter dest) {
            string nick = value.nick;
            if ((nick != null)) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nick, dest);
            }
            double timeRegistered = value.timeRegistered;
            if ((timeRegistered != 0)) {
                // The registration time goes out as a fixed eight-byte double. A value of exactly
                // zero is not written.
                ProtoWriter.WriteFieldHeader(2, WireType.Fixed64, dest);
                ProtoWriter.WriteDouble(timeRegistered, dest);
            }
            int level = value.level;
            if ((level != 0)) {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(level, dest);
            }
            int exp = value.exp;
            if ((exp != 0)) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(exp, dest);
            }
            float expPersent = value.expPersent;
            if ((expPersent != 0)) {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(expPersent, dest);
            }
            Dictionary<global::MoneyType, int> money = value.money;
            if ((money != null)) {
                Dictionary<global::MoneyType, int>.Enumerator enumerator = money.GetEnumerator();
                while (enumerator.MoveNext()) {
                    KeyValuePair<global::MoneyType, int> entry = enumerator.Current;
                    // Each currency entry becomes its own field 6 sub-message holding one
                    // key-value pair. Entries follow the dictionary's enumeration order.
                    ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                    ProtobufSerializer.Write(entry, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            bool isPayment = value.isPayment;
            // Only true is written. False is the omitted default, so a target that already held
            // true keeps it when reading a User whose isPayment was false.
            if (isPayment) {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isPayment, dest);
            }
            int cups = value.cups;
            if ((cups != 0)) {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                ProtoWriter.WriteInt32(cups, dest);
            }
            // Extension data is written after all known fields, so it follows field 8 on the wire.
            WriteExtensionFields(value, dest);
        }
        /// <summary>
        /// Reads a User. Fields 1 to 8 fill the known members, and every other field number goes to
        /// ReadExtensionField.
        /// </summary>
        private static global:: User Read(global:: User value, ProtoReader source) {
            int field;
            while ((field = source.ReadFieldHeader()) > 0) {
                if (field != 1) {
                    if (field != 2) {
                        if (field != 3) {
                            if (field != 4) {
                                if (field != 5) {
                                    if (field != 6) {
                                        if (field != 7) {
                                            if (field != 8) {
                                                if (value == null) {
                                                    value = new  global::User();
                                                    ProtoReader.NoteObject(value, source);
                                                }
                                                ReadExtensionField(value, field, source);
                                            } else {
                                                if (value == null) {
                                                    value = new  global::User();
                                                    ProtoReader.NoteObject(value, source);
                                                }
                                                int cups = source.ReadInt32();
                                                value.cups = cups;
                                            }
                                        } else {
                                            if (value == null) {
                                                value = new  global::User();
                                                ProtoReader.NoteObject(value, source);
                                            }
                                            bool isPayment = source.ReadBoolean();
                                            value.isPayment = isPayment;
                                        }
                                    } else {
                                        if (value == null) {
                                            value = new  global::User();
                                            ProtoReader.NoteObject(value, source);
                                        }
                                        // The money dictionary on the target is reused when
                                        // present. Otherwise a new one is created and assigned
                                        // only at the end.
                                        Dictionary<global::MoneyType, int> money = value.money;
                                        Dictionary<global::MoneyType, int> oldMoney = money;
                                        if ((money == null)) {
                                            money = new Dictionary<global::MoneyType, int>();
                                        }
                                        int moneyField = source.FieldNumber;
                                        do {
                                            KeyValuePair<global::MoneyType, int> pair = default(KeyValuePair<global::MoneyType, int>);
                                            SubItemToken token = ProtoReader.StartSubItem(source);
                                            KeyValuePair<global::MoneyType, int> entry = ProtobufSerializer.Read(pair, source);
                                            // The pair is added through the ICollection Add method
                                            // after its sub-item closes. A currency key that is
                                            // already present throws ArgumentException instead of
                                            // replacing the amount.
                                            ProtoReader.EndSubItem(token, source);
                                            ((ICollection<KeyValuePair<global::MoneyType, int>>)money).Add(entry);
                                        } while (source.TryReadFieldHeader(moneyField));
                                        // The dictionary is assigned only if it was created in
                                        // this branch. A reused one already holds the added
                                        // entries.
                                        money = ((oldMoney != money) ? money : null);
                                        if ((money != null)) {
                                            value.money = money;
                                        }
                                    }
                                } else {
                                    if (value == null) {
                                        value = new  global::User();
                                        ProtoReader.NoteObject(value, source);
                                    }
                                    float expPersent = source.ReadSingle();
                                    value.expPersent = expPersent;
                                }
                            } else {
                                if (value == null) {
                                    value = new  global::User();
                                    ProtoReader.NoteObject(value, source);
                                }
                                int exp = source.ReadInt32();
                                value.exp = exp;
                            }
                        } else {
                            if (value == null) {
                                value = new  global::User();
                                ProtoReader.NoteObject(value, source);
                            }
                            int level = source.ReadInt32();
                            value.level = level;
                        }
                    } else {
                        if (value == null) {
                            value = new  global::User();
                            ProtoReader.NoteObject(value, source);
                        }
                        double timeRegistered = source.ReadDouble();
                        value.timeRegistered = timeRegistered;
                    }
                } else {
                    if (value == null) {
                        value = new  global::User();
                        ProtoReader.NoteObject(value, source);
                    }
                    string nick = source.ReadString();
                    if ((nick != null)) {
                        value.nick = nick;
                    }
                }
            }
            if (value == null) {
                value = new  global::User();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Serialises a UserArtikul with no default checks, unlike the other writers here. All five
        /// fields are emitted every time, so an amount of 0 and used of false still produce their
        /// headers.
        /// </summary>
        private static void Write(global:: UserArtikul value, ProtoWriter dest) {
            int id = value.Id;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(id, dest);
            int artikulId = value.artikulId;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(artikulId, dest);
            int amount = value.amount;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(amount, dest);
            double cTime = value.cTime;
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed64, dest);
            ProtoWriter.WriteDouble(cTime, dest);
            bool used = value.used;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(used, dest);
            WriteExtensionFields(value, dest);
        }
        /// <summary>
        /// Reads a UserArtikul. Fields 1 to 5 fill Id, artikulId, amount, cTime and used, and other
        /// field numbers go to ReadExtensionField.
        /// </summary>
        private static global:: UserArtikul Read(global:: UserArtikul value, ProtoReader source) {
            int field;
            while ((field = source.ReadFieldHeader()) > 0) {
                if (field != 1) {
                    if (field != 2) {
                        if (field != 3) {
                            if (field != 4) {
                                if (field != 5) {
                                    if (value == null) {
                                        // GetUninitializedObject allocates the object without
                                        // running any constructor or field initialiser. Every
                                        // member starts at its CLR default until a field sets it.
                                        value = (global:: UserArtikul)BclHelpers.GetUninitializedObject(typeof( global::UserArtikul ));
                                        ProtoReader.NoteObject(value, source);
                                    }
                                    ReadExtensionField(value, field, source);
                                } else {
                                    if (value == null) {
                                        value = (global:: UserArtikul)BclHelpers.GetUninitializedObject(typeof( global::UserArtikul ));
                                        ProtoReader.NoteObject(value, source);
                                    }
                                    bool used = source.ReadBoolean();
                                    value.used = used;
                                }
                            } else {
                                if (value == null) {
                                    value = (global:: UserArtikul)BclHelpers.GetUninitializedObject(typeof( global::UserArtikul ));
                                    ProtoReader.NoteObject(value, source);
                                }
                                // cTime is read as the fixed eight-byte double that the writer
                                // emits as field 4.
                                double cTime = source.ReadDouble();
                                value.cTime = cTime;
                            }
                        } else {
                            if (value == null) {
                                value = (global:: UserArtikul)BclHelpers.GetUninitializedObject(typeof( global::UserArtikul ));
                                ProtoReader.NoteObject(value, source);
                            }
                            int amount = source.ReadInt32();
                            value.amount = amount;
                        }
                    } else {
                        if (value == null) {
                            value = (global:: UserArtikul)BclHelpers.GetUninitializedObject(typeof( global::UserArtikul ));
                            ProtoReader.NoteObject(value, source);
                        }
                        int artikulId = source.ReadInt32();
                        value.artikulId = artikulId;
                    }
                } else {
                    if (value == null) {
                        value = (global:: UserArtikul)BclHelpers.GetUninitializedObject(typeof( global::UserArtikul ));
                        ProtoReader.NoteObject(value, source);
                    }
                    int id = source.ReadInt32();
                    // Field 1 fills the Id member, matching the value.Id the writer reads for
                    // field 1.
                    value.Id = id;
                }
            }
            // With no fields at all, the result is still an uninitialised UserArtikul with all
            // members at CLR defaults, never null.
            if (value == null) {
                value = (global:: UserArtikul)BclHelpers.GetUninitializedObject(typeof( global::UserArtikul ));
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Serialises the storage's id-to-artikul dictionary as repeated field 1, one
        /// key-value-pair sub-message per entry. A null dictionary writes nothing.
        /// </summary>
        private static void Write(global:: UserArtikulStorageData value, ProtoWriter dest) {
            Dictionary<int, global::UserArtikul> Data = value.Data;
            if ((Data != null)) {
                Dictionary<int, global::UserArtikul>.Enumerator enumerator = Data.GetEnumerator();
                while (enumerator.MoveNext()) {
                    KeyValuePair<int, global::UserArtikul> entry = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                    ProtobufSerializer.Write(entry, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Reads the artikul storage. Repeated field 1 entries are merged into its Data dictionary,
        /// and any other field number is skipped.
        /// </summary>
        private static global:: UserArtikulStorageData Read(global:: UserArtikulStorageData value, ProtoReader source) {
            int field;
            while ((field = source.ReadFieldHeader()) > 0) {
                if (field != 1) {
                    if (value == null) {
                        value = new  global::UserArtikulStorageData();
                        ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                } else {
                    if (value == null) {
                        value = new  global::UserArtikulStorageData();
                        ProtoReader.NoteObject(value, source);
                    }
                    // An existing dictionary on the target is kept and added to. A new one is made
                    // only when Data is null.
                    Dictionary<int, global::UserArtikul> Data = value.Data;
                    Dictionary<int, global::UserArtikul> oldData = Data;
                    if ((Data == null)) {
                        Data = new Dictionary<int, global::UserArtikul>();
                    }
                    int dataField = source.FieldNumber;
                    do {
                        KeyValuePair<int, global::UserArtikul> pair = default(KeyValuePair<int, global::UserArtikul>);
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        KeyValuePair<int, global::UserArtikul> entry = ProtobufSerializer.Read(pair, source);
                        // Once the sub-item is closed, the pair is added through the ICollection
                        // Add method. A key already present, from the wire or the reused
                        // dictionary, throws ArgumentException.
                        ProtoReader.EndSubItem(token, source);
                        ((ICollection<KeyValuePair<int, global::UserArtikul>>)Data).Add(entry);
                    } while (source.TryReadFieldHeader(dataField));
                    // The dictionary is assigned back only when it was created here. A reused
                    // dictionary was already updated in place.
                    Data = ((oldData != Data) ? Data : null);
                    if ((Data != null)) {
                        value.Data = Data;
                    }
                }
            }
            // An empty message still yields a new UserArtikulStorageData with a null Data
            // dictionary, never a null result.
            if (value == null) {
                value = new  global::UserArtikulStorageData();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
    }
}
