/*
 * Converts a set of game record types to and from the protocol buffers wire format, using
 * protobuf-net's ProtoWriter and ProtoReader in overloads of one partial TypeModel class. Each
 * Write emits a field header and value only for members that differ from their default, and each
 * Read loops over field headers until the reader reports the end of the current message,
 * dispatching on the field number and skipping numbers it does not know. The storage types wrap a
 * Dictionary<int, T> whose entries travel as length-prefixed sub-messages, handled by KeyValuePair
 * overloads of Read and Write. For each type, Read and Write must agree on field numbers and wire
 * types, or stored data will not round-trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
namespace engine.data {
	public sealed partial class ProtobufSerializer : TypeModel {
		/// <summary>
		/// Fills obj when one is passed in, or builds a new BonusItemData on the first field read;
		/// fields that are absent from the input keep whatever value the object already had.
		/// </summary>
		private static global::BonusItemData Read(global::BonusItemData obj, ProtoReader reader){
			// The enum temporaries live outside the loop because the library pattern converts the
			// raw integer into them before each one is assigned to obj.
			global::BonusItemType itemType = default(global::BonusItemType);global::MoneyType moneyType = default(global::MoneyType);int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){int num;
			switch(fieldNumber){case 1:{
			// Wire values 0 to 5 map to the six BonusItemType members in declaration order; any
			// other number, for example 6, goes to ThrowEnumException, so it stops the read
			// instead of storing an unknown value.
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();switch(num){case 0:itemType = global::BonusItemType.TYPE_NONE;break;case 1:itemType = global::BonusItemType.TYPE_ARTIKUL;break;case 2:itemType = global::BonusItemType.TYPE_MONEY;break;case 3:itemType = global::BonusItemType.TYPE_BONUS;break;case 4:itemType = global::BonusItemType.TYPE_SKILL;break;case 5:itemType = global::BonusItemType.TYPE_EXP;break;default:reader.ThrowEnumException(typeof(global::BonusItemType), num);break;}obj.type = itemType;break;
			}case 2:{
			// Each scalar case creates obj lazily before reading, so the object exists no matter
			// which field arrives first; NoteObject registers the new instance with the reader.
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.artikulId = num;break;
			}case 3:{
			// Only wire values 0 to 3 are accepted. Changing the order or numbering of
			// MoneyType entries changes how stored data is read.
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();switch(num){case 0:moneyType = global::MoneyType.MONEY_TYPE_NONE;break;case 1:moneyType = global::MoneyType.MONEY_TYPE_COINS;break;case 2:moneyType = global::MoneyType.MONEY_TYPE_GEMS;break;case 3:moneyType = global::MoneyType.MONEY_TYPE_ESSENTIAL;break;default:reader.ThrowEnumException(typeof(global::MoneyType), num);break;}obj.moneyType = moneyType;break;
			}case 4:{
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.bonusId = num;break;
			}case 5:{
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.skillId = num;break;
			}case 6:{
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.minAmount = num;break;
			}case 7:{
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.maxAmount = num;break;
			}case 8:{
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.weight = num;break;
			}case 9:{
			// Fields 6 to 9 are plain varint integers copied straight into obj; a field repeated
			// in the input overwrites the earlier value, so the last occurrence wins.
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.prob = num;break;
			}case 10:{
			// Repeated field 10 appends to any list obj already holds and creates a list only when
			// there is none. Each element is its own length-prefixed sub-message read by the
			// NeedData overload, and TryReadFieldHeader keeps consuming while the next header is
			// again field 10. The list is assigned back only when a new one was created, so an
			// existing list keeps its identity.
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}global::System.Collections.Generic.List<global::NeedData> needs = obj.needs;global::System.Collections.Generic.List<global::NeedData> oldNeeds = needs;if(needs == null){needs = new global::System.Collections.Generic.List<global::NeedData>();}num = reader.FieldNumber;do {global::System.Collections.Generic.List<global::NeedData> list = needs;ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);global::NeedData need = global::engine.data.ProtobufSerializer.Read((global::NeedData) null, reader);ProtoReader.EndSubItem(token, reader);list.Add(need);} while(reader.TryReadFieldHeader(num));if(object.ReferenceEquals(oldNeeds, needs) == false){obj.needs = needs;}break;
			}default:{
			// Unknown field numbers are skipped by wire type instead of failing, so data that
			// carries extra fields still loads.
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			// An empty message has no fields to trigger creation, so this final check ensures the
			// caller gets a fresh BonusItemData rather than null.
			if(obj == null){obj = new global::BonusItemData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		private static void Write(global::BonusOnMapData obj, ProtoWriter writer){
			// Only the exact BonusOnMapData type is accepted; an instance of a derived class
			// throws through ThrowUnexpectedSubtype rather than losing its extra fields without
			// notice.
			if(object.ReferenceEquals(obj.GetType(), typeof(global::BonusOnMapData)) == false){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BonusOnMapData), obj.GetType());}int id = obj.id;
			// Zero ids are not written at all; on reading, an absent field leaves the
			// constructor's value, so a zero only round-trips if that value is also zero.
			if(id != default(int)){ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);ProtoWriter.WriteInt32(id, writer);}string prefabName = obj.prefabName;
			// A null prefabName is omitted, while an empty string is still written as a
			// zero-length field.
			if(prefabName != null){ProtoWriter.WriteFieldHeader(2, WireType.String, writer);ProtoWriter.WriteString(prefabName, writer);}float lifeTime = obj.lifeTime;
			// lifeTime is written as a 4-byte Fixed32 float; because -0.0 compares equal to 0, a
			// negative zero is also skipped, while NaN is not equal to 0 and is written.
			if(lifeTime != default(float)){ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);ProtoWriter.WriteSingle(lifeTime, writer);}int artikulId = obj.artikulId;
			if(artikulId != default(int)){ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);ProtoWriter.WriteInt32(artikulId, writer);}
		}

		/// <summary>
		/// Mirrors the BonusOnMapData writer: field 1 is id, field 2 is prefabName, field 3 is
		/// lifeTime and field 4 is artikulId.
		/// </summary>
		private static global::BonusOnMapData Read(global::BonusOnMapData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){int num;
			switch(fieldNumber){case 1:{
			if(obj == null){obj = new global::BonusOnMapData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.id = num;break;
			}case 2:{
			// The null check means a string that comes back null leaves the current prefabName
			// unchanged instead of clearing it.
			if(obj == null){obj = new global::BonusOnMapData();ProtoReader.NoteObject(obj,reader);}string prefabName = reader.ReadString();if(prefabName != null){obj.prefabName = prefabName;}break;
			}case 3:{
			// ReadSingle matches the Fixed32 wire type used by the writer for field 3.
			if(obj == null){obj = new global::BonusOnMapData();ProtoReader.NoteObject(obj,reader);}float lifeTime = reader.ReadSingle();obj.lifeTime = lifeTime;break;
			}case 4:{
			if(obj == null){obj = new global::BonusOnMapData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.artikulId = num;break;
			}default:{
			if(obj == null){obj = new global::BonusOnMapData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			// Returns a new, default BonusOnMapData for an empty message instead of null.
			if(obj == null){obj = new global::BonusOnMapData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		/// <summary>
		/// A null Data dictionary writes nothing, and so does an empty one; both read back as a
		/// dictionary that is left unset or untouched.
		/// </summary>
		private static void Write(global::BonusOnMapStorageData obj, ProtoWriter writer){
			global::System.Collections.Generic.Dictionary<int, global::BonusOnMapData> value = obj.Data;
			if(value != null){global::System.Collections.Generic.Dictionary<int, global::BonusOnMapData> dict = value;
			// Every entry becomes its own field 1, a length-delimited sub-message. StartSubItem
			// opens it and EndSubItem closes it so the length prefix covers exactly what the
			// KeyValuePair overload wrote between them.
			foreach (KeyValuePair<int, global::BonusOnMapData> item in dict) {ProtoWriter.WriteFieldHeader(1, WireType.String, writer);SubItemToken token = ProtoWriter.StartSubItem(null, writer);global::engine.data.ProtobufSerializer.Write(item, writer);ProtoWriter.EndSubItem(token, writer);}}
		}

		/// <summary>
		/// Reads a stream of field 1 entries into obj.Data, adding to any dictionary already
		/// present on obj.
		/// </summary>
		private static global::BonusOnMapStorageData Read(global::BonusOnMapStorageData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){switch(fieldNumber){case 1:{
			// Entries are read one sub-message at a time into a fresh KeyValuePair and added with
			// Dictionary.Add, which throws on a key that is already present, including a key
			// already in an existing Data. The loop continues while TryReadFieldHeader finds field
			// 1 again, and Data is replaced only when it was null at the start.
			if(obj == null){obj = new global::BonusOnMapStorageData();ProtoReader.NoteObject(obj,reader);}global::System.Collections.Generic.Dictionary<int, global::BonusOnMapData> data = obj.Data;global::System.Collections.Generic.Dictionary<int, global::BonusOnMapData> oldData = data;if(data == null){data = new global::System.Collections.Generic.Dictionary<int, global::BonusOnMapData>();}int num = reader.FieldNumber;do {global::System.Collections.Generic.Dictionary<int, global::BonusOnMapData> dict = data;global::System.Collections.Generic.KeyValuePair<int, global::BonusOnMapData> item=new global::System.Collections.Generic.KeyValuePair<int, global::BonusOnMapData>();ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);global::System.Collections.Generic.KeyValuePair<int, global::BonusOnMapData> entry = global::engine.data.ProtobufSerializer.Read(item, reader);ProtoReader.EndSubItem(token, reader);dict.Add(entry.Key, entry.Value);} while(reader.TryReadFieldHeader(num));if(object.ReferenceEquals(oldData, data) == false){obj.Data = data;}break;
			}default:{
			if(obj == null){obj = new global::BonusOnMapStorageData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			// Ensures an empty message still yields a BonusOnMapStorageData object.
			if(obj == null){obj = new global::BonusOnMapStorageData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		/// <summary>
		/// Same layout as the other storage writers: one field 1 sub-message for each
		/// Dictionary&lt;int, BonusData&gt; entry, in the dictionary's enumeration order.
		/// </summary>
		private static void Write(global::BonusStorageData obj, ProtoWriter writer){
			global::System.Collections.Generic.Dictionary<int, global::BonusData> value = obj.Data;
			if(value != null){global::System.Collections.Generic.Dictionary<int, global::BonusData> dict = value;
			foreach (KeyValuePair<int, global::BonusData> item in dict) {ProtoWriter.WriteFieldHeader(1, WireType.String, writer);SubItemToken token = ProtoWriter.StartSubItem(null, writer);global::engine.data.ProtobufSerializer.Write(item, writer);ProtoWriter.EndSubItem(token, writer);}}
		}

		private static global::BonusStorageData Read(global::BonusStorageData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){switch(fieldNumber){case 1:{
			// Duplicate keys within the incoming data, or keys already in Data, make
			// Dictionary.Add throw, which aborts the read part way with the earlier entries
			// already added.
			if(obj == null){obj = new global::BonusStorageData();ProtoReader.NoteObject(obj,reader);}global::System.Collections.Generic.Dictionary<int, global::BonusData> data = obj.Data;global::System.Collections.Generic.Dictionary<int, global::BonusData> oldData = data;if(data == null){data = new global::System.Collections.Generic.Dictionary<int, global::BonusData>();}int num = reader.FieldNumber;do {global::System.Collections.Generic.Dictionary<int, global::BonusData> dict = data;global::System.Collections.Generic.KeyValuePair<int, global::BonusData> item=new global::System.Collections.Generic.KeyValuePair<int, global::BonusData>();ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);global::System.Collections.Generic.KeyValuePair<int, global::BonusData> entry = global::engine.data.ProtobufSerializer.Read(item, reader);ProtoReader.EndSubItem(token, reader);dict.Add(entry.Key, entry.Value);} while(reader.TryReadFieldHeader(num));if(object.ReferenceEquals(oldData, data) == false){obj.Data = data;}break;
			}default:{
			if(obj == null){obj = new global::BonusStorageData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			if(obj == null){obj = new global::BonusStorageData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		/// <summary>
		/// Writes each ChestSpawnData entry of Data as a separate field 1 sub-message; the key and
		/// value encoding lives in the KeyValuePair overload.
		/// </summary>
		private static void Write(global::ChestBuyStorageData obj, ProtoWriter writer){
			global::System.Collections.Generic.Dictionary<int, global::ChestSpawnData> value = obj.Data;
			if(value != null){global::System.Collections.Generic.Dictionary<int, global::ChestSpawnData> dict = value;
			foreach (KeyValuePair<int, global::ChestSpawnData> item in dict) {ProtoWriter.WriteFieldHeader(1, WireType.String, writer);SubItemToken token = ProtoWriter.StartSubItem(null, writer);global::engine.data.ProtobufSerializer.Write(item, writer);ProtoWriter.EndSubItem(token, writer);}}
		}

		private static global::ChestBuyStorageData Read(global::ChestBuyStorageData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){switch(fieldNumber){case 1:{
			// Reuses an existing Data dictionary and creates one only when it is null; new entries
			// go through Dictionary.Add, so a repeated key throws.
			if(obj == null){obj = new global::ChestBuyStorageData();ProtoReader.NoteObject(obj,reader);}global::System.Collections.Generic.Dictionary<int, global::ChestSpawnData> data = obj.Data;global::System.Collections.Generic.Dictionary<int, global::ChestSpawnData> oldData = data;if(data == null){data = new global::System.Collections.Generic.Dictionary<int, global::ChestSpawnData>();}int num = reader.FieldNumber;do {global::System.Collections.Generic.Dictionary<int, global::ChestSpawnData> dict = data;global::System.Collections.Generic.KeyValuePair<int, global::ChestSpawnData> item=new global::System.Collections.Generic.KeyValuePair<int, global::ChestSpawnData>();ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);global::System.Collections.Generic.KeyValuePair<int, global::ChestSpawnData> entry = global::engine.data.ProtobufSerializer.Read(item, reader);ProtoReader.EndSubItem(token, reader);dict.Add(entry.Key, entry.Value);} while(reader.TryReadFieldHeader(num));if(object.ReferenceEquals(oldData, data) == false){obj.Data = data;}break;
			}default:{
			if(obj == null){obj = new global::ChestBuyStorageData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			if(obj == null){obj = new global::ChestBuyStorageData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		private static void Write(global::ChestOnMapData obj, ProtoWriter writer){
			// Rejects derived types of ChestOnMapData before reading any member.
			if(object.ReferenceEquals(obj.GetType(), typeof(global::ChestOnMapData)) == false){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ChestOnMapData), obj.GetType());}int id = obj.id;
			if(id != default(int)){ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);ProtoWriter.WriteInt32(id, writer);}string prefabName = obj.prefabName;
			if(prefabName != null){ProtoWriter.WriteFieldHeader(2, WireType.String, writer);ProtoWriter.WriteString(prefabName, writer);}int bonusId = obj.bonusId;
			// bonusId is omitted when zero, the same rule as for id.
			if(bonusId != default(int)){ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);ProtoWriter.WriteInt32(bonusId, writer);}
		}

		/// <summary>
		/// Field numbers 1 to 3 here match the ChestOnMapData writer; other numbers are skipped.
		/// </summary>
		private static global::ChestOnMapData Read(global::ChestOnMapData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){int num;
			switch(fieldNumber){case 1:{
			if(obj == null){obj = new global::ChestOnMapData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.id = num;break;
			}case 2:{
			// A null string read leaves the existing prefabName in place.
			if(obj == null){obj = new global::ChestOnMapData();ProtoReader.NoteObject(obj,reader);}string prefabName = reader.ReadString();if(prefabName != null){obj.prefabName = prefabName;}break;
			}case 3:{
			if(obj == null){obj = new global::ChestOnMapData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.bonusId = num;break;
			}default:{
			if(obj == null){obj = new global::ChestOnMapData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			if(obj == null){obj = new global::ChestOnMapData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		/// <summary>
		/// Skips everything when Data is null; otherwise it writes one field 1 sub-message per
		/// entry.
		/// </summary>
		private static void Write(global::ChestOnMapStorageData obj, ProtoWriter writer){
			global::System.Collections.Generic.Dictionary<int, global::ChestOnMapData> value = obj.Data;
			if(value != null){global::System.Collections.Generic.Dictionary<int, global::ChestOnMapData> dict = value;
			foreach (KeyValuePair<int, global::ChestOnMapData> item in dict) {ProtoWriter.WriteFieldHeader(1, WireType.String, writer);SubItemToken token = ProtoWriter.StartSubItem(null, writer);global::engine.data.ProtobufSerializer.Write(item, writer);ProtoWriter.EndSubItem(token, writer);}}
		}

		private static global::ChestOnMapStorageData Read(global::ChestOnMapStorageData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){switch(fieldNumber){case 1:{
			// Fills obj.Data from consecutive field 1 sub-messages, assigning the dictionary back
			// only when it had to be created here.
			if(obj == null){obj = new global::ChestOnMapStorageData();ProtoReader.NoteObject(obj,reader);}global::System.Collections.Generic.Dictionary<int, global::ChestOnMapData> data = obj.Data;global::System.Collections.Generic.Dictionary<int, global::ChestOnMapData> oldData = data;if(data == null){data = new global::System.Collections.Generic.Dictionary<int, global::ChestOnMapData>();}int num = reader.FieldNumber;do {global::System.Collections.Generic.Dictionary<int, global::ChestOnMapData> dict = data;global::System.Collections.Generic.KeyValuePair<int, global::ChestOnMapData> item=new global::System.Collections.Generic.KeyValuePair<int, global::ChestOnMapData>();ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);global::System.Collections.Generic.KeyValuePair<int, global::ChestOnMapData> entry = global::engine.data.ProtobufSerializer.Read(item, reader);ProtoReader.EndSubItem(token, reader);dict.Add(entry.Key, entry.Value);} while(reader.TryReadFieldHeader(num));if(object.ReferenceEquals(oldData, data) == false){obj.Data = data;}break;
			}default:{
			if(obj == null){obj = new global::ChestOnMapStorageData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			if(obj == null){obj = new global::ChestOnMapStorageData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		private static void Write(global::ChestSpawnData obj, ProtoWriter writer){
			// Only the exact ChestSpawnData type is written; chance and chestOnMapId follow as
			// varint fields 1 and 2 when they are non-zero.
			if(object.ReferenceEquals(obj.GetType(), typeof(global::ChestSpawnData)) == false){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ChestSpawnData), obj.GetType());}int chance = obj.chance;
			if(chance != default(int)){ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);ProtoWriter.WriteInt32(chance, writer);}int chestOnMapId = obj.chestOnMapId;
			if(chestOnMapId != default(int)){ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);ProtoWriter.WriteInt32(chestOnMapId, writer);}
		}

		/// <summary>
		/// Reads chance from field 1 and chestOnMapId from field 2; an absent field keeps the value
		/// set by the constructor or already on obj.
		/// </summary>
		private static global::ChestSpawnData Read(global::ChestSpawnData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){int num;
			switch(fieldNumber){case 1:{
			if(obj == null){obj = new global::ChestSpawnData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.chance = num;break;
			}case 2:{
			if(obj == null){obj = new global::ChestSpawnData();ProtoReader.NoteObject(obj,reader);}num = reader.ReadInt32();obj.chestOnMapId = num;break;
			}default:{
			if(obj == null){obj = new global::ChestSpawnData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			if(obj == null){obj = new global::ChestSpawnData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		private static void Write(global::ChestSpawnPoint obj, ProtoWriter writer){
			// Subtypes throw before anything is written; prefab_name goes to field 1 only when it
			// is not null.
			if(object.ReferenceEquals(obj.GetType(), typeof(global::ChestSpawnPoint)) == false){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ChestSpawnPoint), obj.GetType());}string prefabName = obj.prefab_name;
			if(prefabName != null){ProtoWriter.WriteFieldHeader(1, WireType.String, writer);ProtoWriter.WriteString(prefabName, writer);}global::System.Collections.Generic.List<int> value = obj.chest_spawn_ids;
			if(value != null){global::System.Collections.Generic.List<int> list = value;
			// The ids are written unpacked: each value gets its own field 2 header, so a list of
			// three ids yields three headers. An empty or null list writes nothing. The delay is
			// then added as field 3 when it is non-zero.
			foreach (int item in list) {ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);ProtoWriter.WriteInt32(item, writer);}}int delay = obj.delay;
			if(delay != default(int)){ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);ProtoWriter.WriteInt32(delay, writer);}
		}

		/// <summary>
		/// Reads prefab_name from field 1, chest_spawn_ids from field 2 and delay from field 3.
		/// </summary>
		private static global::ChestSpawnPoint Read(global::ChestSpawnPoint obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){string prefabName;global::System.Collections.Generic.List<int> ids;int delay;switch(fieldNumber){case 1:{
			if(obj == null){obj = new global::ChestSpawnPoint();ProtoReader.NoteObject(obj,reader);}prefabName = reader.ReadString();if(prefabName != null){obj.prefab_name = prefabName;}break;
			}case 2:{
			// Appends to an existing chest_spawn_ids list, or to a new one if it is null. The wire
			// type decides the form: a Variant header means the unpacked form the writer above
			// produces, and a length-delimited header means the packed form, where one sub-item
			// holds the varints back to back.
			if(obj == null){obj = new global::ChestSpawnPoint();ProtoReader.NoteObject(obj,reader);}ids = obj.chest_spawn_ids;global::System.Collections.Generic.List<int> oldIds = ids;if(ids == null){ids = new global::System.Collections.Generic.List<int>();}if(reader.WireType != WireType.String){int num = reader.FieldNumber;
			// In the unpacked form TryReadFieldHeader consumes consecutive field 2 headers, so ids
			// 4, 7 and 9 written as three headers are added in that order. In the packed form
			// HasSubValue reads varints until the sub-item's length runs out.
			do {ids.Add(reader.ReadInt32());} while(reader.TryReadFieldHeader(num));
			} else {ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
			while(ProtoReader.HasSubValue(WireType.Variant, reader)) {ids.Add(reader.ReadInt32());
			}ProtoReader.EndSubItem(token, reader);
			}if(object.ReferenceEquals(oldIds, ids) == false){obj.chest_spawn_ids = ids;}break;
			}case 3:{
			// A delay repeated in the input overwrites the earlier value.
			if(obj == null){obj = new global::ChestSpawnPoint();ProtoReader.NoteObject(obj,reader);}delay = reader.ReadInt32();obj.delay = delay;break;
			}default:{
			if(obj == null){obj = new global::ChestSpawnPoint();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			// Returns a new ChestSpawnPoint for an empty message instead of null.
			if(obj == null){obj = new global::ChestSpawnPoint();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		private static void Write(global::CubeData obj, ProtoWriter writer){
			// Throws on any subtype of CubeData, then writes id as field 1 when it is non-zero.
			if(object.ReferenceEquals(obj.GetType(), typeof(global::CubeData)) == false){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::CubeData), obj.GetType());}int id = obj.id;
			if(id != default(int)){ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);ProtoWriter.WriteInt32(id, writer);}string prefabName = obj.prefabName;
			// prefabName is written as field 2 only when it is not null.
			if(prefabName != null){ProtoWriter.WriteFieldHeader(2, WireType.String, writer);ProtoWriter.WriteString(prefabName, writer);}
		}

		/// <summary>
		/// Reads id from field 1 and prefabName from field 2, skipping other fields.
		/// </summary>
		private static global::CubeData Read(global::CubeData obj, ProtoReader reader){
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader())>0){switch(fieldNumber){case 1:{
			if(obj == null){obj = new global::CubeData();ProtoReader.NoteObject(obj,reader);}int num = reader.ReadInt32();obj.id = num;break;
			}case 2:{
			if(obj == null){obj = new global::CubeData();ProtoReader.NoteObject(obj,reader);}string prefabName = reader.ReadString();if(prefabName != null){obj.prefabName = prefabName;}break;
			}default:{
			if(obj == null){obj = new global::CubeData();ProtoReader.NoteObject(obj,reader);}reader.SkipField();break;
			}}
			}
			// A message with no fields still produces a CubeData instance.
			if(obj == null){obj = new global::CubeData();ProtoReader.NoteObject(obj,reader);}return obj;
		}

		private static void Write(global::CubeStorageData obj, ProtoWriter writer){
			global::System.Collections.Generic.Dictionary<int, global::CubeData> value = obj.Data;
			if(value != null){global::System.Collections.Generic.Dictionary<int, global::CubeData> dict = value;
			// Each CubeData entry becomes its own field 1 sub-message, in the dictionary's
			// enumeration order; nothing is written for a null or empty Data.
			foreach (KeyValuePair<int, global::CubeData> item in dict) {ProtoWriter.WriteFieldHeader(1, WireType.String, writer);SubItemToken token = ProtoWriter.StartSubItem(null, writer);global::engine.data.ProtobufSerializer.Write(item, writer);ProtoWriter.EndSubItem(token, writer);}}
		}
	}
}
