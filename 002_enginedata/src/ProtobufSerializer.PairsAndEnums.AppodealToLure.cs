/*
 * Encodes and decodes dictionary entries and four enums for protobuf-net's low-level ProtoWriter
 * and ProtoReader API, inside the serializer's type model. Each entry is written as a small
 * message with the key in field 1 and the value in field 2, and the value is nested as a
 * length-prefixed sub-item whose contents come from the Write or Read overload for its type.
 * Reading loops over field headers and starts from the key and value of the pair passed in, so
 * fields missing from the stream keep those values and a nested value is merged into the existing
 * object. Enums map member by member to fixed numbers in both directions, and a value with no
 * mapping throws.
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
/// Writes one int-keyed entry. The key always goes out as field 1, even when it is zero. The value
/// is written as field 2 only when it is not null, so a null value leaves an entry holding just the
/// key.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::AppodealNetworkData> obj, ProtoWriter dest)
{
// Variant wire type stores the key as a varint, so small non-negative keys take only a byte or
// two.
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
AppodealNetworkData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	// StartSubItem and EndSubItem bracket the nested write so the writer can put a length prefix
	// in front of the value's bytes. Each token must be ended, in the reverse order of starting,
	// for the outer framing to stay correct.
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	// Dispatches to the Write overload for AppodealNetworkData, which emits that object's own
	// fields inside the sub-item.
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads one entry whose fields may arrive in any order or more than once. The pair passed in
/// supplies the starting key and value, and a new pair is returned because a KeyValuePair cannot be
/// changed in place.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::AppodealNetworkData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::AppodealNetworkData> obj, ProtoReader source)
{
int key = obj.Key;
global::AppodealNetworkData currentValue = obj.Value;
int field;
// ReadFieldHeader yields zero at the end of the current sub-message or stream, which ends the
// loop. An entry with no fields therefore returns the incoming pair unchanged.
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	// A repeated key field overwrites the earlier one, so the last key in the stream wins.
	key = source.ReadInt32();
break;
case 2:
	 {
// An existing value is reused so the nested fields merge into it, and a fresh object is created
// only when there is none. If field 2 appears twice, the second copy merges into the result of the
// first.
global::AppodealNetworkData fieldValue = (currentValue == null ? new global::AppodealNetworkData() : currentValue);
// The token limits the nested Read to the bytes of this one value, and EndSubItem returns the
// reader to the entry's level so the loop continues with the next entry field.
SubItemToken token = ProtoReader.StartSubItem(source);
global::AppodealNetworkData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
// Keeps the previous value if the nested Read returns null, so a null result never erases what was
// already read.
if (value != null) currentValue = value;
	}
	// Field numbers other than 1 and 2 are skipped rather than rejected, so an entry carrying
	// extra fields still reads.
	break;default:
	source.SkipField(); break;
	}
}
// If no field 2 was present, currentValue is still the incoming obj.Value, which may be null.
obj = new KeyValuePair<System.Int32, global::AppodealNetworkData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes the enum as field 1 with a fixed number per member, from PIXELMON as 0 through
/// INSTRUMENT_FOR_GAME as 6. For example, SKIN goes out as 5. A value that is not one of the seven
/// members, such as an integer cast to the enum, reaches ThrowEnumException instead of being
/// written.
/// </summary>
private static void Write(global::ArtikulType obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
switch (obj)
{
case global::ArtikulType.PIXELMON: ProtoWriter.WriteInt32(0, dest); break;
case global::ArtikulType.KITS: ProtoWriter.WriteInt32(1, dest); break;
case global::ArtikulType.BONUS_ON_MAP: ProtoWriter.WriteInt32(2, dest); break;
case global::ArtikulType.CONSUMABLES: ProtoWriter.WriteInt32(3, dest); break;
case global::ArtikulType.TRAINER: ProtoWriter.WriteInt32(4, dest); break;
case global::ArtikulType.SKIN: ProtoWriter.WriteInt32(5, dest); break;
case global::ArtikulType.INSTRUMENT_FOR_GAME: ProtoWriter.WriteInt32(6, dest); break;
default: ProtoWriter.ThrowEnumException(dest, obj); break;
}
}

/// <summary>
/// The incoming argument is ignored; only the number in the stream decides the result. A number
/// outside 0 to 6 throws, so data with a newer member cannot be read by this mapping.
/// </summary>
private static global::ArtikulType Read(global::ArtikulType obj, ProtoReader source)
{
// Starts at the enum's default only so that result is definitely assigned; each matched case
// overwrites it.
global::ArtikulType result = default(global::ArtikulType);
// ReadInt32 reads only the number. No field header is read inside this method.
int num = source.ReadInt32();
switch (num)
{
case 0: result = global::ArtikulType.PIXELMON; break;
case 1: result = global::ArtikulType.KITS; break;
case 2: result = global::ArtikulType.BONUS_ON_MAP; break;
case 3: result = global::ArtikulType.CONSUMABLES; break;
case 4: result = global::ArtikulType.TRAINER; break;
case 5: result = global::ArtikulType.SKIN; break;
case 6: result = global::ArtikulType.INSTRUMENT_FOR_GAME; break;
default: source.ThrowEnumException(typeof(global::ArtikulType), num); break;
}

return result;
}

/// <summary>
/// Writes a skill entry. The SkillId key is mapped to 0 through 4 and written as field 1, and
/// SkillData is nested as field 2 when it is not null. For example, SKILL_RADAR_SCALE is stored as
/// 3. A key with no mapping throws before any part of the value is written.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData> obj, ProtoWriter dest)
{
global::SkillId key = obj.Key;
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
switch (key)
{
case global::SkillId.SKILL_NONE: ProtoWriter.WriteInt32(0, dest); break;
case global::SkillId.SKILL_MON_VISIBLE_RADIUS: ProtoWriter.WriteInt32(1, dest); break;
case global::SkillId.SKILL_MON_INTERACTIVE_RADIUS: ProtoWriter.WriteInt32(2, dest); break;
case global::SkillId.SKILL_RADAR_SCALE: ProtoWriter.WriteInt32(3, dest); break;
case global::SkillId.SKILL_RADAR_RADIUS: ProtoWriter.WriteInt32(4, dest); break;
default: ProtoWriter.ThrowEnumException(dest, key); break;
}

// The value is handled exactly as in the int-keyed entries: it is omitted when null and otherwise
// nested as a length-prefixed sub-item.
SkillData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a skill entry, rebuilding the key from its stored number through the same 0 to 4 table the
/// writer uses. If field 1 never appears, the incoming key is kept.
/// </summary>
private static System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData> Read(System.Collections.Generic.KeyValuePair<global::SkillId, global::SkillData> obj, ProtoReader source)
{
// key_local holds the decoded skill until the number has been matched, and only then is it copied
// to key.
global::SkillId key_local = default(global::SkillId);
global::SkillId key = obj.Key;
global::SkillData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	 {
int num = source.ReadInt32();
switch (num)
{
case 0: key_local = global::SkillId.SKILL_NONE; break;
case 1: key_local = global::SkillId.SKILL_MON_VISIBLE_RADIUS; break;
case 2: key_local = global::SkillId.SKILL_MON_INTERACTIVE_RADIUS; break;
case 3: key_local = global::SkillId.SKILL_RADAR_SCALE; break;
case 4: key_local = global::SkillId.SKILL_RADAR_RADIUS; break;
// A stored number outside 0 to 4 throws here, aborting the whole read instead of guessing a skill.
default: source.ThrowEnumException(typeof(global::SkillId), num); break;
}
// Reached only after a match, because the default case throws. For example, a stored 4 sets key to
// SKILL_RADAR_RADIUS.
key = key_local;
}
break;
case 2:
	 {
// As in the other entries, an existing SkillData is merged into rather than replaced, and a new
// one is made only when the pair had none.
global::SkillData fieldValue = (currentValue == null ? new global::SkillData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::SkillData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
// The returned pair carries the decoded key together with whatever value was merged or kept.
obj = new KeyValuePair<global::SkillId, global::SkillData>(key, currentValue);
return obj;
}

/// <summary>
/// Same layout as the other int-keyed entries: the key is always written as varint field 1, and
/// ArtikulData is nested as field 2 only when it is not null.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::ArtikulData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
ArtikulData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads an ArtikulData entry. Field 1 replaces the key, field 2 merges into the existing value or
/// a new one, and unknown fields are skipped.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::ArtikulData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::ArtikulData> obj, ProtoReader source)
{
int key = obj.Key;
global::ArtikulData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// Reusing currentValue means an ArtikulData passed in through obj receives the stream's fields on
// top of what it already holds.
global::ArtikulData fieldValue = (currentValue == null ? new global::ArtikulData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::ArtikulData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
// A new pair is built because KeyValuePair is immutable. Its key is the last field 1 read, or
// obj.Key if none was read.
obj = new KeyValuePair<System.Int32, global::ArtikulData>(key, currentValue);
return obj;
}

/// <summary>
/// Six item types are stored as 0 through 5, in declaration order here. Adding a type means
/// extending this switch and the matching Read with the same number.
/// </summary>
private static void Write(global::BonusItemType obj, ProtoWriter dest)
{
// This writer emits field 1's header itself before choosing the number below.
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
switch (obj)
{
case global::BonusItemType.TYPE_NONE: ProtoWriter.WriteInt32(0, dest); break;
case global::BonusItemType.TYPE_ARTIKUL: ProtoWriter.WriteInt32(1, dest); break;
case global::BonusItemType.TYPE_MONEY: ProtoWriter.WriteInt32(2, dest); break;
case global::BonusItemType.TYPE_BONUS: ProtoWriter.WriteInt32(3, dest); break;
case global::BonusItemType.TYPE_SKILL: ProtoWriter.WriteInt32(4, dest); break;
case global::BonusItemType.TYPE_EXP: ProtoWriter.WriteInt32(5, dest); break;
default: ProtoWriter.ThrowEnumException(dest, obj); break;
}
}

/// <summary>
/// The inverse of the writer above; for example stored 3 yields TYPE_BONUS. Any number outside 0
/// to 5 throws.
/// </summary>
private static global::BonusItemType Read(global::BonusItemType obj, ProtoReader source)
{
// Starts at the enum's default only so that result is definitely assigned before the switch.
global::BonusItemType result = default(global::BonusItemType);
int num = source.ReadInt32();
switch (num)
{
case 0: result = global::BonusItemType.TYPE_NONE; break;
case 1: result = global::BonusItemType.TYPE_ARTIKUL; break;
case 2: result = global::BonusItemType.TYPE_MONEY; break;
case 3: result = global::BonusItemType.TYPE_BONUS; break;
case 4: result = global::BonusItemType.TYPE_SKILL; break;
case 5: result = global::BonusItemType.TYPE_EXP; break;
default: source.ThrowEnumException(typeof(global::BonusItemType), num); break;
}

return result;
}

/// <summary>
/// Stored as 0 to 3 in the order shown; these numbers are what the save files hold, so they
/// must not be renumbered.
/// </summary>
private static void Write(global::MoneyType obj, ProtoWriter dest)
{
// Like the other enum writers, it emits its own field 1 header and then one of the four numbers.
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
switch (obj)
{
case global::MoneyType.MONEY_TYPE_NONE: ProtoWriter.WriteInt32(0, dest); break;
case global::MoneyType.MONEY_TYPE_COINS: ProtoWriter.WriteInt32(1, dest); break;
case global::MoneyType.MONEY_TYPE_GEMS: ProtoWriter.WriteInt32(2, dest); break;
case global::MoneyType.MONEY_TYPE_ESSENTIAL: ProtoWriter.WriteInt32(3, dest); break;
default: ProtoWriter.ThrowEnumException(dest, obj); break;
}
}

/// <summary>
/// Stored 2 reads back as MONEY_TYPE_GEMS; anything outside 0 to 3 throws.
/// </summary>
private static global::MoneyType Read(global::MoneyType obj, ProtoReader source)
{
// The default value is overwritten by every matched case and is never returned on its own.
global::MoneyType result = default(global::MoneyType);
int num = source.ReadInt32();
switch (num)
{
case 0: result = global::MoneyType.MONEY_TYPE_NONE; break;
case 1: result = global::MoneyType.MONEY_TYPE_COINS; break;
case 2: result = global::MoneyType.MONEY_TYPE_GEMS; break;
case 3: result = global::MoneyType.MONEY_TYPE_ESSENTIAL; break;
default: source.ThrowEnumException(typeof(global::MoneyType), num); break;
}

return result;
}

/// <summary>
/// Writes a BonusOnMapData entry. An int key of 0 is still written, so a zero key is not lost on
/// the way back.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::BonusOnMapData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
BonusOnMapData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a BonusOnMapData entry with the same merge rules as the other int-keyed readers. For
/// example, a stream holding only field 1 = 7 returns key 7 with the incoming value.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::BonusOnMapData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::BonusOnMapData> obj, ProtoReader source)
{
int key = obj.Key;
global::BonusOnMapData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// The nested Read receives this object and may fill it in place; its return value becomes the
// entry's value.
global::BonusOnMapData fieldValue = (currentValue == null ? new global::BonusOnMapData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::BonusOnMapData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::BonusOnMapData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a BonusData entry. A null value produces no field 2 at all, not an empty sub-item.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::BonusData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
BonusData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a BonusData entry. If field 2 is missing, the value stays whatever obj held, including
/// null.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::BonusData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::BonusData> obj, ProtoReader source)
{
int key = obj.Key;
global::BonusData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// A new BonusData is created only when nothing was there before, so a partly filled value passed
// in is completed, not replaced.
global::BonusData fieldValue = (currentValue == null ? new global::BonusData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::BonusData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::BonusData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a ChestSpawnData entry with the varint key as field 1 and the nested value as field 2.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::ChestSpawnData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
ChestSpawnData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a ChestSpawnData entry, keeping the last key seen and merging each value occurrence into
/// one object.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::ChestSpawnData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::ChestSpawnData> obj, ProtoReader source)
{
int key = obj.Key;
global::ChestSpawnData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// Merging into currentValue means a second field 2 in the same entry updates the first object
// rather than discarding it.
global::ChestSpawnData fieldValue = (currentValue == null ? new global::ChestSpawnData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::ChestSpawnData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::ChestSpawnData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a ChestOnMapData entry. The key is always written, and the value only when it is not
/// null.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::ChestOnMapData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
ChestOnMapData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a ChestOnMapData entry. Unknown fields are skipped, so only fields 1 and 2 affect the
/// result.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::ChestOnMapData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::ChestOnMapData> obj, ProtoReader source)
{
int key = obj.Key;
global::ChestOnMapData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// The existing value is used as the merge target when there is one.
global::ChestOnMapData fieldValue = (currentValue == null ? new global::ChestOnMapData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::ChestOnMapData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::ChestOnMapData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a CubeData entry using the shared key and value layout.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::CubeData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
CubeData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a CubeData entry. An empty sub-message yields the incoming pair, or a pair with a null
/// value if obj had none.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::CubeData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::CubeData> obj, ProtoReader source)
{
int key = obj.Key;
global::CubeData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// A fresh CubeData is made only for the first field 2 when obj carried no value.
global::CubeData fieldValue = (currentValue == null ? new global::CubeData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::CubeData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::CubeData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a CupSettingsData entry with the shared layout: varint field 1 and length-prefixed field
/// 2.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::CupSettingsData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
CupSettingsData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a CupSettingsData entry. Key and value fields may come in either order, because each case
/// only updates its own local.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::CupSettingsData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::CupSettingsData> obj, ProtoReader source)
{
int key = obj.Key;
global::CupSettingsData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// Merges into the current value or a new one, and the same object is carried across repeated field
// 2 occurrences.
global::CupSettingsData fieldValue = (currentValue == null ? new global::CupSettingsData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::CupSettingsData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::CupSettingsData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes an entry keyed by string. The key goes out as field 1 only when it is not null and the
/// nested value as field 2 only when it is not null, so a pair with both null writes no fields.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.String, global::engine.data.SimpleTypeWrapObjectProtobuf> obj, ProtoWriter dest)
{
string key = obj.Key;
if (key != null)
{
	// WireType.String marks a length-prefixed field, and WriteString writes the text as UTF-8
	// after its byte length.
	ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
	ProtoWriter.WriteString(key, dest);
}
SimpleTypeWrapObjectProtobuf value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a string-keyed entry. A missing key field keeps the incoming obj.Key, which may itself be
/// null.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.String, global::engine.data.SimpleTypeWrapObjectProtobuf> Read(System.Collections.Generic.KeyValuePair<System.String, global::engine.data.SimpleTypeWrapObjectProtobuf> obj, ProtoReader source)
{
string key = obj.Key;
global::engine.data.SimpleTypeWrapObjectProtobuf currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	 {
string readKey = source.ReadString();
// A null from ReadString leaves the earlier key in place, so a key already found is not cleared.
if (readKey != null) key = readKey;
	}
	break;
case 2:
	 {
// The nested SimpleTypeWrapObjectProtobuf is merged into the existing value or a new instance, as
// with the int-keyed entries.
global::engine.data.SimpleTypeWrapObjectProtobuf fieldValue = (currentValue == null ? new global::engine.data.SimpleTypeWrapObjectProtobuf() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::engine.data.SimpleTypeWrapObjectProtobuf value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.String, global::engine.data.SimpleTypeWrapObjectProtobuf>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a KitData entry. The key is always present, and the value only when it is not null.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::KitData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
KitData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a KitData entry. The last key seen wins, and every field 2 merges into one KitData.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::KitData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::KitData> obj, ProtoReader source)
{
int key = obj.Key;
global::KitData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// A new KitData is made only when neither obj nor an earlier field 2 supplied one.
global::KitData fieldValue = (currentValue == null ? new global::KitData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::KitData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::KitData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a LevelData entry with the varint key as field 1 and the nested value as field 2.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::LevelData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
LevelData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a LevelData entry. Skipped unknown fields leave both key and value untouched.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::LevelData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::LevelData> obj, ProtoReader source)
{
int key = obj.Key;
global::LevelData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// The existing LevelData is reused as the merge target when present.
global::LevelData fieldValue = (currentValue == null ? new global::LevelData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::LevelData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::LevelData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a string-to-string entry. Each side is a length-prefixed field written only when it is
/// not null; for example, the pair ("a", null) carries just field 1.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.String, System.String> obj, ProtoWriter dest)
{
string key = obj.Key;
if (key != null)
{
	ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
	ProtoWriter.WriteString(key, dest);
}
string value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	ProtoWriter.WriteString(value, dest);
}
}

/// <summary>
/// Each side keeps its earlier text when its field is absent. For example, a stream with only field
/// 2 = "x" returns obj.Key paired with "x".
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.String, System.String> Read(System.Collections.Generic.KeyValuePair<System.String, System.String> obj, ProtoReader source)
{
string key = obj.Key;
string value = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	 {
string readKey = source.ReadString();
if (readKey != null) key = readKey;
	}
	break;
case 2:
	 {
string readValue = source.ReadString();
// A null read does not overwrite the value, which mirrors the key handling above.
if (readValue != null) value = readValue;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.String, System.String>(key, value);
return obj;
}

/// <summary>
/// Writes a LocalizationData entry keyed by string. A null key or a null value omits that field.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.String, global::LocalizationData> obj, ProtoWriter dest)
{
string key = obj.Key;
if (key != null)
{
	ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
	ProtoWriter.WriteString(key, dest);
}
LocalizationData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a LocalizationData entry. The string key follows the keep-if-null rule and the value
/// follows the merge rule.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.String, global::LocalizationData> Read(System.Collections.Generic.KeyValuePair<System.String, global::LocalizationData> obj, ProtoReader source)
{
string key = obj.Key;
global::LocalizationData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	 {
string readKey = source.ReadString();
if (readKey != null) key = readKey;
	}
	break;
case 2:
	 {
// A new LocalizationData is created only when there is no current one to merge into.
global::LocalizationData fieldValue = (currentValue == null ? new global::LocalizationData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::LocalizationData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.String, global::LocalizationData>(key, currentValue);
return obj;
}

/// <summary>
/// Writes a LureData entry with the shared int-keyed layout.
/// </summary>
private static void Write(System.Collections.Generic.KeyValuePair<System.Int32, global::LureData> obj, ProtoWriter dest)
{
ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
ProtoWriter.WriteInt32(obj.Key, dest);
LureData value = obj.Value;
if (value != null)
{
	ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
	SubItemToken stoken = ProtoWriter.StartSubItem(value, dest);
	Write(value, dest);
	ProtoWriter.EndSubItem(stoken, dest);
}
}

/// <summary>
/// Reads a LureData entry. The loop stops at the end of the entry's sub-message, and the pair is
/// then rebuilt from the final key and value.
/// </summary>
private static System.Collections.Generic.KeyValuePair<System.Int32, global::LureData> Read(System.Collections.Generic.KeyValuePair<System.Int32, global::LureData> obj, ProtoReader source)
{
int key = obj.Key;
global::LureData currentValue = obj.Value;
int field;
while ((field = source.ReadFieldHeader()) > 0)
{

	switch (field)
	{
case 1:
	key = source.ReadInt32();
break;
case 2:
	 {
// The existing LureData is reused so the stream's fields merge into it.
global::LureData fieldValue = (currentValue == null ? new global::LureData() : currentValue);
SubItemToken token = ProtoReader.StartSubItem(source);
global::LureData value;
{
	value = Read(fieldValue, source);
}
ProtoReader.EndSubItem(token, source);
if (value != null) currentValue = value;
	}
	break;default:
	source.SkipField(); break;
	}
}
obj = new KeyValuePair<System.Int32, global::LureData>(key, currentValue);
return obj;
}
	}
}
