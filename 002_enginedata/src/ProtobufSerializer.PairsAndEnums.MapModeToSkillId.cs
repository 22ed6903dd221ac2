/*
 * Encodes and decodes enums and dictionary entries in protobuf wire format, as part of a
 * protobuf-net TypeModel. Each enum writer emits field 1 as a varint and maps every member to a
 * fixed number from 0 upward. The matching reader takes only the number, so the caller must
 * already have read the field header, and it throws on any number outside the table. Each
 * dictionary entry is a nested message with the key in field 1 and, when the value is non-null,
 * the value in field 2 as a length-prefixed sub-message encoded by the Write or Read overload for
 * that value type. The entry readers loop until ReadFieldHeader returns 0, skip unknown fields and
 * start from the pair they are given, so a missing field keeps the incoming key or value.
 * GetKeyImpl resolves types through the shared knownTypes table.
 */
using System;
using System.Collections.Generic;
namespace engine.data
{
	public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// ModeType has a single member here, so a valid call always produces the bytes 0x08 0x00:
		/// the header for field 1 as a varint, then the number 0.
		/// </summary>
		private static void Write(global::MapData.ModeType value, global::ProtoBuf.ProtoWriter writer)
		{
			// The header is written inside the enum writer, so a caller must not write its own
			// header for this value, or field 1 would appear twice.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (value)
			{
			case global::MapData.ModeType.CLASSIC_RACE:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				return;
			default:
				// Any ModeType value other than CLASSIC_RACE throws here, after the header has
				// already gone out.
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
				break;
			}
		}
		/// <summary>
		/// The value parameter is not consulted; the result depends only on the next varint in the
		/// stream. The caller must have consumed the field header already, because this method
		/// starts straight at the number.
		/// </summary>
		private static global::MapData.ModeType Read(global::MapData.ModeType value, global::ProtoBuf.ProtoReader reader)
		{
			// Starting at the enum default only satisfies definite assignment; the default branch
			// throws, so this value is never returned for an unknown number.
			global::MapData.ModeType result = default(global::MapData.ModeType);
			int num = reader.ReadInt32();
			switch (num)
			{
			case 0:
				result = global::MapData.ModeType.CLASSIC_RACE;
				break;
			default:
				// Any number other than 0 throws. For example, a stream carrying 1 fails here
				// instead of yielding a cast value.
				reader.ThrowEnumException(typeof(global::MapData.ModeType), num);
				break;
			}
			return result;
		}
		/// <summary>
		/// Entry layout: field 1 holds the key as a varint and field 2 holds the value as a
		/// length-delimited sub-message. Key 7 with a non-null value gives 0x08 0x07 0x12, then the
		/// length and the MapRewardData bytes. A negative key still encodes as a normal int32
		/// varint, which takes ten bytes.
		/// </summary>
		private static void Write(KeyValuePair<int, global::MapRewardData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			// The key is written unconditionally, so even key 0 appears on the wire.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::MapRewardData value = pair.Value;
			// A null value produces an entry holding only the key. Reading that entry back leaves
			// the value as whatever the pair passed to Read already held.
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			// StartSubItem and EndSubItem bracket the nested message so that its length prefix can
			// be set. They must be paired in this order around the nested Write, or the enclosing
			// stream's lengths will not line up.
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes one entry sub-message. Fields may arrive in any order, a repeated field 1
		/// overwrites the key, and field numbers other than 1 and 2 are discarded.
		/// </summary>
		private static KeyValuePair<int, global::MapRewardData> Read(KeyValuePair<int, global::MapRewardData> pair, global::ProtoBuf.ProtoReader reader)
		{
			// Seeding from the incoming pair means an entry without field 1 or field 2 returns the
			// incoming key or value for that part, not a fresh default.
			int key = pair.Key;
			global::MapRewardData mapRewardData = pair.Value;
			int num;
			// ReadFieldHeader returns 0 at the end of the current sub-item, which is how the loop
			// stops at the entry's boundary rather than at the end of the whole stream.
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						// Unknown fields are skipped, so an entry that carries extra fields still
						// decodes.
						reader.SkipField();
					}
					else
					{
						// The current value is handed to the nested Read. Its result replaces that
						// value only when the result is non-null, so a null result keeps the
						// earlier value.
						global::MapRewardData value = mapRewardData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::MapRewardData readMapRewardData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readMapRewardData != null)
						{
							mapRewardData = readMapRewardData;
						}
					}
				}
				else
				{
					// When field 1 appears twice, the last key read wins.
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::MapRewardData>(key, mapRewardData);
		}
		/// <summary>
		/// Same entry layout as the MapRewardData pair: key in field 1, then the MapSettingsData
		/// body in field 2 only when it is non-null.
		/// </summary>
		private static void Write(KeyValuePair<int, global::MapSettingsData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::MapSettingsData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Mirrors the MapRewardData entry reader. A missing field 2 keeps pair.Value, and unknown
		/// fields are skipped.
		/// </summary>
		private static KeyValuePair<int, global::MapSettingsData> Read(KeyValuePair<int, global::MapSettingsData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::MapSettingsData mapSettingsData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						// A repeated field 2 passes the value read the first time back into the
						// nested Read.
						global::MapSettingsData value = mapSettingsData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::MapSettingsData readMapSettingsData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readMapSettingsData != null)
						{
							mapSettingsData = readMapSettingsData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::MapSettingsData>(key, mapSettingsData);
		}
		/// <summary>
		/// Writes a MapData entry as key field 1 plus a length-prefixed field 2. A null MapData
		/// yields a key-only entry.
		/// </summary>
		private static void Write(KeyValuePair<int, global::MapData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::MapData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a MapData entry. The loop runs until the sub-item ends, so the order of fields 1
		/// and 2 does not matter.
		/// </summary>
		private static KeyValuePair<int, global::MapData> Read(KeyValuePair<int, global::MapData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::MapData mapData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::MapData value = mapData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::MapData readMapData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						// A null result from the nested Read keeps the previous MapData, which may
						// itself be the pair's original value.
						if (readMapData != null)
						{
							mapData = readMapData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::MapData>(key, mapData);
		}
		/// <summary>
		/// ModeSettingsData entry, following the same key/value layout as the other int-keyed
		/// entries in this class.
		/// </summary>
		private static void Write(KeyValuePair<int, global::ModeSettingsData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::ModeSettingsData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a ModeSettingsData entry. Starting from pair.Key means an entry without field 1
		/// keeps the caller's key.
		/// </summary>
		private static KeyValuePair<int, global::ModeSettingsData> Read(KeyValuePair<int, global::ModeSettingsData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::ModeSettingsData modeSettingsData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::ModeSettingsData value = modeSettingsData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::ModeSettingsData readModeSettingsData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readModeSettingsData != null)
						{
							modeSettingsData = readModeSettingsData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::ModeSettingsData>(key, modeSettingsData);
		}
		/// <summary>
		/// Each NeedTypes member maps to 0 through 7 in declaration order of this switch. For
		/// example, TIER is written as 0x08 0x06, and BLOCK_ARTIKUL as 0x08 0x07.
		/// </summary>
		private static void Write(global::NeedTypes value, global::ProtoBuf.ProtoWriter writer)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (value)
			{
			case global::NeedTypes.LEVEL:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				return;
			case global::NeedTypes.SKILL:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				return;
			case global::NeedTypes.ARTIKUL:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				return;
			case global::NeedTypes.DATA:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				return;
			case global::NeedTypes.PAYMENT_USER:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
				return;
			case global::NeedTypes.DATA_REGISTRATION:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
				return;
			case global::NeedTypes.TIER:
				global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
				return;
			case global::NeedTypes.BLOCK_ARTIKUL:
				global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
				return;
			default:
				// A NeedTypes value outside the eight cases throws here, after the field-1 header
				// has already been written.
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
				break;
			}
		}
		/// <summary>
		/// Inverse of the NeedTypes writer. Reading 7 gives BLOCK_ARTIKUL, while reading 8 or a
		/// negative number reaches the default branch and throws.
		/// </summary>
		private static global::NeedTypes Read(global::NeedTypes value, global::ProtoBuf.ProtoReader reader)
		{
			// Only assigned so every path has a value; the unknown-number branch throws before the
			// return.
			global::NeedTypes result = default(global::NeedTypes);
			int num = reader.ReadInt32();
			switch (num)
			{
			case 0:
				result = global::NeedTypes.LEVEL;
				break;
			case 1:
				result = global::NeedTypes.SKILL;
				break;
			case 2:
				result = global::NeedTypes.ARTIKUL;
				break;
			case 3:
				result = global::NeedTypes.DATA;
				break;
			case 4:
				result = global::NeedTypes.PAYMENT_USER;
				break;
			case 5:
				result = global::NeedTypes.DATA_REGISTRATION;
				break;
			case 6:
				result = global::NeedTypes.TIER;
				break;
			case 7:
				result = global::NeedTypes.BLOCK_ARTIKUL;
				break;
			default:
				reader.ThrowEnumException(typeof(global::NeedTypes), num);
				break;
			}
			return result;
		}
		/// <summary>
		/// NPCData entry. The key is always present, and the value sub-message is present only when
		/// non-null.
		/// </summary>
		private static void Write(KeyValuePair<int, global::NPCData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::NPCData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes an NPCData entry, keeping the incoming value if field 2 is absent or the nested
		/// Read returns null.
		/// </summary>
		private static KeyValuePair<int, global::NPCData> Read(KeyValuePair<int, global::NPCData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::NPCData nPCData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::NPCData value = nPCData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::NPCData readNPCData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readNPCData != null)
						{
							nPCData = readNPCData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::NPCData>(key, nPCData);
		}
		/// <summary>
		/// RarityType maps COMMON to 0, RARE to 1, EPIC to 2 and LEGENDARY to 3. For example, EPIC
		/// is written as 0x08 0x02.
		/// </summary>
		private static void Write(global::RarityType value, global::ProtoBuf.ProtoWriter writer)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (value)
			{
			case global::RarityType.COMMON:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				return;
			case global::RarityType.RARE:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				return;
			case global::RarityType.EPIC:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				return;
			case global::RarityType.LEGENDARY:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				return;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
				break;
			}
		}
		/// <summary>
		/// Inverse mapping for RarityType. Any number above 3 or below 0 throws instead of
		/// producing an undefined enum value.
		/// </summary>
		private static global::RarityType Read(global::RarityType value, global::ProtoBuf.ProtoReader reader)
		{
			global::RarityType result = default(global::RarityType);
			int num = reader.ReadInt32();
			switch (num)
			{
			case 0:
				result = global::RarityType.COMMON;
				break;
			case 1:
				result = global::RarityType.RARE;
				break;
			case 2:
				result = global::RarityType.EPIC;
				break;
			case 3:
				result = global::RarityType.LEGENDARY;
				break;
			default:
				reader.ThrowEnumException(typeof(global::RarityType), num);
				break;
			}
			return result;
		}
		/// <summary>
		/// ElementType has its own table, even though its COMMON member also encodes as 0. The same
		/// wire number decodes to a different type depending on which Read overload the caller
		/// picks.
		/// </summary>
		private static void Write(global::ElementType value, global::ProtoBuf.ProtoWriter writer)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (value)
			{
			case global::ElementType.COMMON:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				return;
			case global::ElementType.STORM:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				return;
			case global::ElementType.NATURE:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				return;
			case global::ElementType.FIRE:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				return;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
				break;
			}
		}
		/// <summary>
		/// Reading 3 gives FIRE; anything outside 0 to 3 throws.
		/// </summary>
		private static global::ElementType Read(global::ElementType value, global::ProtoBuf.ProtoReader reader)
		{
			global::ElementType result = default(global::ElementType);
			int num = reader.ReadInt32();
			switch (num)
			{
			case 0:
				result = global::ElementType.COMMON;
				break;
			case 1:
				result = global::ElementType.STORM;
				break;
			case 2:
				result = global::ElementType.NATURE;
				break;
			case 3:
				result = global::ElementType.FIRE;
				break;
			default:
				reader.ThrowEnumException(typeof(global::ElementType), num);
				break;
			}
			return result;
		}
		/// <summary>
		/// PixelMonData entry with the key in field 1 and the value sub-message in field 2, omitted
		/// for a null value.
		/// </summary>
		private static void Write(KeyValuePair<int, global::PixelMonData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::PixelMonData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a PixelMonData entry. A repeated field 2 is read into the value obtained the
		/// first time.
		/// </summary>
		private static KeyValuePair<int, global::PixelMonData> Read(KeyValuePair<int, global::PixelMonData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::PixelMonData pixelMonData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::PixelMonData value = pixelMonData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::PixelMonData readPixelMonData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readPixelMonData != null)
						{
							pixelMonData = readPixelMonData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::PixelMonData>(key, pixelMonData);
		}
		/// <summary>
		/// SettingsData entry, using the same layout as the other int-keyed entries.
		/// </summary>
		private static void Write(KeyValuePair<int, global::SettingsData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::SettingsData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a SettingsData entry; unknown field numbers are skipped without affecting the
		/// key or value.
		/// </summary>
		private static KeyValuePair<int, global::SettingsData> Read(KeyValuePair<int, global::SettingsData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::SettingsData settingsData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::SettingsData value = settingsData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::SettingsData readSettingsData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readSettingsData != null)
						{
							settingsData = readSettingsData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::SettingsData>(key, settingsData);
		}
		/// <summary>
		/// TrainerData entry. The key is written even when the value is null.
		/// </summary>
		private static void Write(KeyValuePair<int, global::TrainerData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::TrainerData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a TrainerData entry, seeding key and value from the incoming pair.
		/// </summary>
		private static KeyValuePair<int, global::TrainerData> Read(KeyValuePair<int, global::TrainerData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::TrainerData trainerData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::TrainerData value = trainerData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::TrainerData readTrainerData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readTrainerData != null)
						{
							trainerData = readTrainerData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::TrainerData>(key, trainerData);
		}
		/// <summary>
		/// The key is an enum and the value an int, so both are varints and no sub-item is used.
		/// Only MoneyType 0 to 3 can be written as keys.
		/// </summary>
		private static void Write(KeyValuePair<global::MoneyType, int> pair, global::ProtoBuf.ProtoWriter writer)
		{
			// For example, MONEY_TYPE_GEMS with 50 gives 0x08 0x02 0x10 0x32: field 1 carries the
			// key number 2 and field 2 carries 50.
			global::MoneyType key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (key)
			{
			case global::MoneyType.MONEY_TYPE_NONE:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				// Break, not return, because the value field must still follow the key.
				break;
			case global::MoneyType.MONEY_TYPE_COINS:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case global::MoneyType.MONEY_TYPE_GEMS:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case global::MoneyType.MONEY_TYPE_ESSENTIAL:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, key);
				break;
			}
			int value = pair.Value;
			// The value is written even when it is 0, unlike the int-keyed entries, which can omit
			// field 2.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(value, writer);
		}
		/// <summary>
		/// Field 1 is checked against MoneyType 0 to 3 and throws on any other number. Field 2 is
		/// read as a plain Int32 with no range check.
		/// </summary>
		private static KeyValuePair<global::MoneyType, int> Read(KeyValuePair<global::MoneyType, int> pair, global::ProtoBuf.ProtoReader reader)
		{
			// An entry missing either field returns the incoming key or amount for that part.
			global::MoneyType key = pair.Key;
			int value = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						value = reader.ReadInt32();
					}
				}
				else
				{
					// The raw number is mapped through the same 0-to-3 table as the writer, so the
					// key and its wire number agree in both directions.
					int rawKey = reader.ReadInt32();
					global::MoneyType moneyType = default(global::MoneyType);
					switch (rawKey)
					{
					case 0:
						moneyType = global::MoneyType.MONEY_TYPE_NONE;
						break;
					case 1:
						moneyType = global::MoneyType.MONEY_TYPE_COINS;
						break;
					case 2:
						moneyType = global::MoneyType.MONEY_TYPE_GEMS;
						break;
					case 3:
						moneyType = global::MoneyType.MONEY_TYPE_ESSENTIAL;
						break;
					default:
						reader.ThrowEnumException(typeof(global::MoneyType), rawKey);
						break;
					}
					// Assigned only after a successful mapping; an unknown number throws first,
					// and key keeps its earlier value only if the exception is caught elsewhere.
					key = moneyType;
				}
			}
			return new KeyValuePair<global::MoneyType, int>(key, value);
		}
		/// <summary>
		/// UserArtikul entry. A null value leaves just the key in the sub-message.
		/// </summary>
		private static void Write(KeyValuePair<int, global::UserArtikul> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::UserArtikul value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a UserArtikul entry. When field 1 repeats, the last key read is kept.
		/// </summary>
		private static KeyValuePair<int, global::UserArtikul> Read(KeyValuePair<int, global::UserArtikul> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::UserArtikul userArtikul = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::UserArtikul value = userArtikul;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::UserArtikul readUserArtikul = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readUserArtikul != null)
						{
							userArtikul = readUserArtikul;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::UserArtikul>(key, userArtikul);
		}
		/// <summary>
		/// UserLureData entry, using the same key-then-optional-value layout.
		/// </summary>
		private static void Write(KeyValuePair<int, global::UserLureData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::UserLureData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a UserLureData entry, replacing the value only with a non-null nested result.
		/// </summary>
		private static KeyValuePair<int, global::UserLureData> Read(KeyValuePair<int, global::UserLureData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::UserLureData userLureData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::UserLureData value = userLureData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::UserLureData readUserLureData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readUserLureData != null)
						{
							userLureData = readUserLureData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::UserLureData>(key, userLureData);
		}
		/// <summary>
		/// UserData entry. The key is in field 1, and the UserData body goes in a length-prefixed
		/// field 2 when present.
		/// </summary>
		private static void Write(KeyValuePair<int, global::UserData> pair, global::ProtoBuf.ProtoWriter writer)
		{
			int key = pair.Key;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
			global::UserData value = pair.Value;
			if (value == null)
			{
				return;
			}
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
			ProtobufSerializer.Write(value, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		/// <summary>
		/// Decodes a UserData entry. ReadFieldHeader returning 0 marks the end of this sub-item.
		/// </summary>
		private static KeyValuePair<int, global::UserData> Read(KeyValuePair<int, global::UserData> pair, global::ProtoBuf.ProtoReader reader)
		{
			int key = pair.Key;
			global::UserData userData = pair.Value;
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						reader.SkipField();
					}
					else
					{
						global::UserData value = userData;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::UserData readUserData = ProtobufSerializer.Read(value, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						if (readUserData != null)
						{
							userData = readUserData;
						}
					}
				}
				else
				{
					key = reader.ReadInt32();
				}
			}
			return new KeyValuePair<int, global::UserData>(key, userData);
		}
		/// <summary>
		/// SkillId maps SKILL_NONE to 0, SKILL_MON_VISIBLE_RADIUS to 1 and
		/// SKILL_MON_INTERACTIVE_RADIUS to 2. For example, the last of these is written as 0x08
		/// 0x02.
		/// </summary>
		private static void Write(global::SkillId value, global::ProtoBuf.ProtoWriter writer)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (value)
			{
			case global::SkillId.SKILL_NONE:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				return;
			case global::SkillId.SKILL_MON_VISIBLE_RADIUS:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				return;
			case global::SkillId.SKILL_MON_INTERACTIVE_RADIUS:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				return;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
				break;
			}
		}
		/// <summary>
		/// Inverse SkillId mapping. Reading 2 gives SKILL_MON_INTERACTIVE_RADIUS, and reading 3
		/// throws.
		/// </summary>
		private static global::SkillId Read(global::SkillId value, global::ProtoBuf.ProtoReader reader)
		{
			global::SkillId result = default(global::SkillId);
			int num = reader.ReadInt32();
			switch (num)
			{
			case 0:
				result = global::SkillId.SKILL_NONE;
				break;
			case 1:
				result = global::SkillId.SKILL_MON_VISIBLE_RADIUS;
				break;
			case 2:
				result = global::SkillId.SKILL_MON_INTERACTIVE_RADIUS;
				break;
			default:
				reader.ThrowEnumException(typeof(global::SkillId), num);
				break;
			}
			return result;
		}
		/// <summary>
		/// Maps a runtime type to its registered key in knownTypes, else to the key of a record
		/// outside this model (ProtobufSerializer.OutsideModel.cs). Other types give -1,
		/// which callers must treat as "not handled here". The lookup matches the exact Type, so a
		/// derived or unlisted type returns -1 even when a base type is registered.
		/// </summary>
		protected override int GetKeyImpl(Type type)
		{
			// Filled by TryGetValue only when the type is in the table; otherwise it is ignored
			// and the fallback lookup decides the key.
			int result;
			if (ProtobufSerializer.knownTypes.TryGetValue(type, out result))
			{
				return result;
			}
			return GetRuntimeKey(type);
		}
		/// <summary>
		/// Returning false means DateTime values are written without their Kind, so a Local or Utc
		/// marker is not carried through a round trip.
		/// </summary>
		protected override bool SerializeDateTimeKind()
		{
			return false;
		}
	}
}
