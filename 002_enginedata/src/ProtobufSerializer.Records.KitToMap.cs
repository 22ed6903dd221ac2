/*
 * Reads and writes game configuration records (kits, levels, localization tables, lures and maps)
 * with protobuf-net's low-level ProtoReader and ProtoWriter. Each Read loops over field headers
 * until the reader reports zero or less. It creates the instance only when first needed, registers
 * it with NoteObject, and skips unknown fields. Each Write emits only fields that differ from
 * zero, false or null. The storage types and LocalizationData hold a dictionary: Write sends every
 * entry as its own length-prefixed field-1 sub-item through the key-value pair overloads, and Read
 * gathers runs of field-1 entries back into the dictionary. Field numbers and wire types in a Read
 * must match the ones its Write uses.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace engine.data
{
	public sealed partial class ProtobufSerializer : TypeModel
	{
		/// <summary>
		/// Decodes a KitData message. A null instance lets the method build the object; a passed
		/// instance is filled in place with only the fields present in the stream, so absent fields
		/// keep their earlier values.
		/// </summary>
		private static KitData Read(KitData instance, ProtoReader source)
		{
			// Holds the last accepted money type. It stays at the enum default until field 3
			// arrives with a value in range.
			MoneyType moneyType = default(MoneyType);
			while (true)
			{
				// Returns the next field number, or zero or less when the current message or
				// sub-item ends, which breaks the loop.
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
					// The instance is created lazily in every branch and registered with
					// NoteObject, so the reader knows the object under construction before any
					// field lands on it.
					if (instance == null)
					{
						instance = new KitData();
						ProtoReader.NoteObject(instance, source);
					}
					// Field 1 is a varint; ReadInt32 consumes it and the loop moves on to the next
					// header.
					instance.id = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
					{
						instance = new KitData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.bonusId = source.ReadInt32();
					continue;
				case 3:
				{
					if (instance == null)
					{
						instance = new KitData();
						ProtoReader.NoteObject(instance, source);
					}
					int value = source.ReadInt32();
					// Only raw values 0, 1 and 2 become a MoneyType. For example, 3 goes to
					// ThrowEnumException, which throws, so no out-of-range value reaches the
					// field.
					switch (value)
					{
					case 0:
					case 1:
					case 2:
						moneyType = (MoneyType)value;
						break;
					default:
						source.ThrowEnumException(typeof(MoneyType), value);
						break;
					}
					instance.moneyType = moneyType;
					continue;
				}
				case 4:
					if (instance == null)
					{
						instance = new KitData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.moneyCount = source.ReadInt32();
					continue;
				case 5:
					if (instance == null)
					{
						instance = new KitData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.order = source.ReadInt32();
					continue;
				case 6:
					if (instance == null)
					{
						instance = new KitData();
						ProtoReader.NoteObject(instance, source);
					}
					// Field 6 is a bool read from a varint; any nonzero wire value reads as true.
					instance.isPremium = source.ReadBoolean();
					continue;
				}
				// Field numbers outside 1 to 6 fall through to here and are skipped, so a stream
				// that carries extra fields still loads.
				if (instance == null)
				{
					instance = new KitData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			// A message with no fields at all still yields a fresh KitData rather than null.
			if (instance == null)
			{
				instance = new KitData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes each dictionary entry as its own field 1, so the map appears as a repeated
		/// message. A null Data writes nothing, and an empty one writes nothing as well.
		/// </summary>
		private static void Write(KitStorageData instance, ProtoWriter dest)
		{
			Dictionary<int, KitData> data = instance.Data;
			if (data == null)
			{
				return;
			}
			Dictionary<int, KitData>.Enumerator enumerator = data.GetEnumerator();
			// The try/finally disposes the struct enumerator even when a nested Write throws part
			// way through.
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, KitData> current = enumerator.Current;
					// WireType.String marks a length-delimited payload. StartSubItem and
					// EndSubItem bracket the pair written by the KeyValuePair overload, so the
					// entry gets its length prefix.
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Rebuilds KitStorageData.Data from field-1 entries and skips every other field number.
		/// </summary>
		private static KitStorageData Read(KitStorageData instance, ProtoReader source)
		{
			while (true)
			{
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
				{
					if (instance == null)
					{
						instance = new KitStorageData();
						ProtoReader.NoteObject(instance, source);
					}
					// Entries merge into an existing Data dictionary, and a new one is built only
					// when Data is null. newDictionary keeps the original reference so the two
					// cases can be told apart afterwards.
					Dictionary<int, KitData> dictionary = instance.Data;
					Dictionary<int, KitData> newDictionary = dictionary;
					if (dictionary == null)
					{
						dictionary = new Dictionary<int, KitData>();
					}
					// The loop keeps reading pairs while the next header carries this same field
					// number, so a run of entries is handled in one pass. A later, separate run
					// re-enters this case and merges into the same dictionary.
					int fieldNumber = source.FieldNumber;
					do
					{
						KeyValuePair<int, KitData> pair = default(KeyValuePair<int, KitData>);
						SubItemToken token = ProtoReader.StartSubItem(source);
						// The pair reader takes a default pair and returns the decoded key and
						// value.
						KeyValuePair<int, KitData> item = Read(pair, source);
						ProtoReader.EndSubItem(token, source);
						// Dictionary.Add throws ArgumentException on a duplicate key. A stream
						// that repeats a key, or that repeats a key already in a passed-in Data,
						// therefore fails here.
						dictionary.Add(item.Key, item.Value);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// If the dictionary is the one Data already held, it was filled in place and
					// needs no reassignment; otherwise it is new and Data is set to it. Example:
					// Data is null and three entries are read, so a new three-entry dictionary is
					// assigned to Data.
					newDictionary = ((newDictionary == dictionary) ? null : dictionary);
					if (newDictionary != null)
					{
						instance.Data = newDictionary;
					}
					continue;
				}
				}
				if (instance == null)
				{
					instance = new KitStorageData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if (instance == null)
			{
				instance = new KitStorageData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes LevelData fields 1 to 4 and leaves out any that equal zero or false, so a default
		/// record encodes to an empty message.
		/// </summary>
		private static void Write(LevelData instance, ProtoWriter dest)
		{
			// Only the exact LevelData type passes. A subclass instance throws, because this
			// method writes only LevelData's own fields.
			if (instance.GetType() != typeof(LevelData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(LevelData), instance.GetType());
			}
			int value = instance.level;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			value = instance.expToNextLevel;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			// The float goes out as fixed four-byte Fixed32, not as a varint. Both 0 and -0 are
			// skipped, since -0f != 0f is false.
			float hpOnLevel = instance.HPonLevel;
			if (hpOnLevel != 0f)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(hpOnLevel, dest);
			}
			// The bool is written only when true, so a false flag costs no bytes and reads back as
			// the default.
			bool isCapLevel = instance.isCapLevel;
			if (isCapLevel)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteBoolean(isCapLevel, dest);
			}
		}

		/// <summary>
		/// Mirrors the LevelData writer. Field 3 uses ReadSingle to match its Fixed32 encoding, and
		/// absent fields keep whatever the passed or newly built instance holds.
		/// </summary>
		private static LevelData Read(LevelData instance, ProtoReader source)
		{
			while (true)
			{
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
					if (instance == null)
					{
						instance = new LevelData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.level = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
					{
						instance = new LevelData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.expToNextLevel = source.ReadInt32();
					continue;
				case 3:
					if (instance == null)
					{
						instance = new LevelData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.HPonLevel = source.ReadSingle();
					continue;
				case 4:
					if (instance == null)
					{
						instance = new LevelData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.isCapLevel = source.ReadBoolean();
					continue;
				}
				if (instance == null)
				{
					instance = new LevelData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if (instance == null)
			{
				instance = new LevelData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Uses the same map layout as the kit storage: one field-1 sub-item per int-keyed entry,
		/// and nothing at all for a null Data.
		/// </summary>
		private static void Write(LevelStorageData instance, ProtoWriter dest)
		{
			Dictionary<int, LevelData> data = instance.Data;
			if (data == null)
			{
				return;
			}
			Dictionary<int, LevelData>.Enumerator enumerator = data.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, LevelData> current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Uses the same merge rules as the kit storage reader: an existing Data is appended to, a
		/// missing one is replaced by a new dictionary, and a duplicate key makes Add throw.
		/// </summary>
		private static LevelStorageData Read(LevelStorageData instance, ProtoReader source)
		{
			while (true)
			{
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
				{
					if (instance == null)
					{
						instance = new LevelStorageData();
						ProtoReader.NoteObject(instance, source);
					}
					Dictionary<int, LevelData> dictionary = instance.Data;
					Dictionary<int, LevelData> newDictionary = dictionary;
					if (dictionary == null)
					{
						dictionary = new Dictionary<int, LevelData>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						KeyValuePair<int, LevelData> pair = default(KeyValuePair<int, LevelData>);
						SubItemToken token = ProtoReader.StartSubItem(source);
						KeyValuePair<int, LevelData> item = Read(pair, source);
						ProtoReader.EndSubItem(token, source);
						dictionary.Add(item.Key, item.Value);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					newDictionary = ((newDictionary == dictionary) ? null : dictionary);
					if (newDictionary != null)
					{
						instance.Data = newDictionary;
					}
					continue;
				}
				}
				if (instance == null)
				{
					instance = new LevelStorageData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if (instance == null)
			{
				instance = new LevelStorageData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// LocalizationData is itself a map. termData entries are written as repeated field-1
		/// string pairs, and a null termData produces an empty message once the subtype check has
		/// passed.
		/// </summary>
		private static void Write(LocalizationData instance, ProtoWriter dest)
		{
			if (instance.GetType() != typeof(LocalizationData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(LocalizationData), instance.GetType());
			}
			Dictionary<string, string> termData = instance.termData;
			if (termData == null)
			{
				return;
			}
			Dictionary<string, string>.Enumerator enumerator = termData.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, string> current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Reads term pairs into termData using the same in-place merge and duplicate-key rule as
		/// the storage readers.
		/// </summary>
		private static LocalizationData Read(LocalizationData instance, ProtoReader source)
		{
			while (true)
			{
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
				{
					if (instance == null)
					{
						instance = new LocalizationData();
						ProtoReader.NoteObject(instance, source);
					}
					Dictionary<string, string> dictionary = instance.termData;
					Dictionary<string, string> newDictionary = dictionary;
					if (dictionary == null)
					{
						dictionary = new Dictionary<string, string>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						KeyValuePair<string, string> pair = default(KeyValuePair<string, string>);
						SubItemToken token = ProtoReader.StartSubItem(source);
						// Each string pair comes out of its own sub-item. EndSubItem must follow
						// before Add, so the reader is back at the outer message for the next
						// header check.
						KeyValuePair<string, string> item = Read(pair, source);
						ProtoReader.EndSubItem(token, source);
						dictionary.Add(item.Key, item.Value);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					newDictionary = ((newDictionary == dictionary) ? null : dictionary);
					if (newDictionary != null)
					{
						instance.termData = newDictionary;
					}
					continue;
				}
				}
				if (instance == null)
				{
					instance = new LocalizationData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if (instance == null)
			{
				instance = new LocalizationData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes the string-keyed table of LocalizationData entries with one field-1 sub-item per
		/// entry, in the dictionary's enumeration order.
		/// </summary>
		private static void Write(LocalizationStorageData instance, ProtoWriter dest)
		{
			Dictionary<string, LocalizationData> data = instance.Data;
			if (data == null)
			{
				return;
			}
			Dictionary<string, LocalizationData>.Enumerator enumerator = data.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, LocalizationData> current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Rebuilds the string-keyed localization table. Repeated keys throw, and an existing Data
		/// is extended rather than replaced.
		/// </summary>
		private static LocalizationStorageData Read(LocalizationStorageData instance, ProtoReader source)
		{
			while (true)
			{
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
				{
					if (instance == null)
					{
						instance = new LocalizationStorageData();
						ProtoReader.NoteObject(instance, source);
					}
					Dictionary<string, LocalizationData> dictionary = instance.Data;
					Dictionary<string, LocalizationData> newDictionary = dictionary;
					if (dictionary == null)
					{
						dictionary = new Dictionary<string, LocalizationData>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						KeyValuePair<string, LocalizationData> pair = default(KeyValuePair<string, LocalizationData>);
						SubItemToken token = ProtoReader.StartSubItem(source);
						KeyValuePair<string, LocalizationData> item = Read(pair, source);
						ProtoReader.EndSubItem(token, source);
						dictionary.Add(item.Key, item.Value);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					newDictionary = ((newDictionary == dictionary) ? null : dictionary);
					if (newDictionary != null)
					{
						instance.Data = newDictionary;
					}
					continue;
				}
				}
				if (instance == null)
				{
					instance = new LocalizationStorageData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if (instance == null)
			{
				instance = new LocalizationStorageData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes LureData fields 1 to 9. Ints equal to zero and null strings are left out, while
		/// an empty string is still written, since only null is tested.
		/// </summary>
		private static void Write(LureData instance, ProtoWriter dest)
		{
			if (instance.GetType() != typeof(LureData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(LureData), instance.GetType());
			}
			int value = instance.id;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			string title = instance.title;
			if (title != null)
			{
				// Strings use the length-delimited String wire type, the same wire type as the
				// nested messages.
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(title, dest);
			}
			value = instance.lureBonusId;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			value = instance.lifeTime;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			value = instance.lureRemoveDistance;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			string prefabName = instance.prefabName;
			if (prefabName != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
				ProtoWriter.WriteString(prefabName, dest);
			}
			value = instance.minCoolDown;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			value = instance.maxCoolDown;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			value = instance.maxMonAtLure;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
		}

		/// <summary>
		/// Decodes LureData fields 1 to 9 and skips any other number.
		/// </summary>
		private static LureData Read(LureData instance, ProtoReader source)
		{
			while (true)
			{
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.id = source.ReadInt32();
					continue;
				case 2:
				{
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					// The title is assigned only when ReadString returns non-null, so a null
					// result leaves a value already on a passed-in instance in place; field 6
					// follows the same rule.
					string title = source.ReadString();
					if (title != null)
					{
						instance.title = title;
					}
					continue;
				}
				case 3:
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.lureBonusId = source.ReadInt32();
					continue;
				case 4:
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.lifeTime = source.ReadInt32();
					continue;
				case 5:
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.lureRemoveDistance = source.ReadInt32();
					continue;
				case 6:
				{
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					string prefabName = source.ReadString();
					if (prefabName != null)
					{
						instance.prefabName = prefabName;
					}
					continue;
				}
				case 7:
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.minCoolDown = source.ReadInt32();
					continue;
				case 8:
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.maxCoolDown = source.ReadInt32();
					continue;
				case 9:
					if (instance == null)
					{
						instance = new LureData();
						ProtoReader.NoteObject(instance, source);
					}
					instance.maxMonAtLure = source.ReadInt32();
					continue;
				}
				if (instance == null)
				{
					instance = new LureData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if (instance == null)
			{
				instance = new LureData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes the int-keyed lure table the same way as the other storage types.
		/// </summary>
		private static void Write(LureStorageData instance, ProtoWriter dest)
		{
			Dictionary<int, LureData> data = instance.Data;
			if (data == null)
			{
				return;
			}
			Dictionary<int, LureData>.Enumerator enumerator = data.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, LureData> current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(current, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Rebuilds the lure table with the shared merge rules: a run of field-1 headers is read in
		/// one pass, and duplicate keys throw.
		/// </summary>
		private static LureStorageData Read(LureStorageData instance, ProtoReader source)
		{
			while (true)
			{
				int num = source.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
				case 1:
				{
					if (instance == null)
					{
						instance = new LureStorageData();
						ProtoReader.NoteObject(instance, source);
					}
					Dictionary<int, LureData> dictionary = instance.Data;
					Dictionary<int, LureData> newDictionary = dictionary;
					if (dictionary == null)
					{
						dictionary = new Dictionary<int, LureData>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						KeyValuePair<int, LureData> pair = default(KeyValuePair<int, LureData>);
						SubItemToken token = ProtoReader.StartSubItem(source);
						KeyValuePair<int, LureData> item = Read(pair, source);
						ProtoReader.EndSubItem(token, source);
						dictionary.Add(item.Key, item.Value);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					newDictionary = ((newDictionary == dictionary) ? null : dictionary);
					if (newDictionary != null)
					{
						instance.Data = newDictionary;
					}
					continue;
				}
				}
				if (instance == null)
				{
					instance = new LureStorageData();
					ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if (instance == null)
			{
				instance = new LureStorageData();
				ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}

		/// <summary>
		/// Writes MapData. The int fields 1 to 3 and 8 follow the skip-zero rule, the id lists
		/// become repeated varint fields, and the spawn groups become nested messages.
		/// </summary>
		private static void Write(MapData instance, ProtoWriter dest)
		{
			if (instance.GetType() != typeof(MapData))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(MapData), instance.GetType());
			}
			int value = instance.id;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			value = instance.mapDataSettingID;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			value = instance.modeDataSettingID;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
			MapData.ModeType modeType = instance.modeType;
			if (modeType != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				if (modeType == 0)
				{
					ProtoWriter.WriteInt32(0, dest);
				}
				else
				{
					ProtoWriter.ThrowEnumException(dest, modeType);
				}
			}
			// Each id gets its own field-5 header and varint, which is the unpacked repeated
			// layout. For example, rewardIDs [4, 9] writes field 5 twice. A null or empty list
			// writes nothing.
			List<int> rewardIDs = instance.rewardIDs;
			List<int> list;
			if (rewardIDs != null)
			{
				list = rewardIDs;
				foreach (int rewardId in list)
				{
					ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
					ProtoWriter.WriteInt32(rewardId, dest);
				}
			}
			// botIDs use field 6 with the same one-header-per-element layout, and list order is
			// kept.
			List<int> botIDs = instance.botIDs;
			if (botIDs != null)
			{
				list = botIDs;
				foreach (int botId in list)
				{
					ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
					ProtoWriter.WriteInt32(botId, dest);
				}
			}
			// Each GroupChestSpawnPoint becomes a length-delimited field-7 sub-message. The group
			// itself is passed to StartSubItem, unlike the null used for map pairs.
			List<GroupChestSpawnPoint> groups = instance.groupsChestSpawnPoint;
			if (groups != null)
			{
				foreach (GroupChestSpawnPoint spawnGroup in groups)
				{
					ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(spawnGroup, dest);
					Write(spawnGroup, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			// limitNPCs is written last as field 8, and zero is left out like the other ints.
			value = instance.limitNPCs;
			if (value != 0)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				ProtoWriter.WriteInt32(value, dest);
			}
		}
	}
}
