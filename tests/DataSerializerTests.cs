/*
 * Checks that ProtobufSerializer writes game records to a stream and reads them back with every
 * value intact, including nested objects, enum-keyed dictionaries and lists. Each test goes
 * through one of two helpers. RoundTrip serializes into a MemoryStream, rewinds it and
 * deserializes. Read feeds hand-built bytes straight to the deserializer. Storage tables are read
 * back as a plain Dictionary, which shows a table's wire form is one its dictionary can read. The
 * byte-level tests pin down how enums are encoded and how the reader handles an undefined enum
 * number or an unknown field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using engine.data;
using ProtoBuf;
using Xunit;

namespace Tests
{
    // With the game's tests: a new storage table becomes its table's shared instance.
    [Collection("Unity")]
    public class DataSerializerTests
    {
        /// <summary>
        /// Writes record and reads it back from the same stream. readAs lets the type read differ
        /// from the type written; when it is null, the record's own runtime type is used. A new
        /// serializer is made on every call, so no test depends on state left by another.
        /// </summary>
        static T RoundTrip<T>(object record, Type readAs = null)
        {
            var model = new ProtobufSerializer();
            var stream = new MemoryStream();
            model.Serialize(stream, record);
            // Rewinding is required: after Serialize the position sits at the end of the written
            // bytes, and reading from there would find nothing to read.
            stream.Position = 0;
            return (T)model.Deserialize(stream, null, readAs ?? record.GetType());
        }

        /// <summary>
        /// Deserializes exactly the given bytes as T, for tests that build the wire form by hand.
        /// </summary>
        static T Read<T>(params byte[] bytes)
        {
            return (T)new ProtobufSerializer().Deserialize(new MemoryStream(bytes), null, typeof(T));
        }

        [Fact]
        public void RecordsAreWrittenAndReadBack()
        {
            // Fills each kind of member the user record has: integers, a double, a nested object,
            // an enum-keyed dictionary, lists and a nested list of doubles.
            var user = new UserData
            {
                Id = 3,
                user = new User { nick = "ash", level = 4, timeRegistered = 1.5 },
                skillStorage = new Dictionary<SkillId, SkillData>
                {
                    { SkillId.SKILL_MON_VISIBLE_RADIUS, new SkillData { intValSum = -1, floatValMult = 0.5f } }
                },
                slotStorage = new List<UserSlotData> { new UserSlotData { userArtikulid = 9, isActive = true } },
                settings = new UserSettingsData { savedPixelmonDeck = new List<int> { 2, 7 }, soundOn = true },
                stats = new UserStatsData { metersWalked = 120 },
                activeLureStorage = new List<UserLureData> { new UserLureData { Id = 1, latitude = 55.75, longitude = 37.6 } }
            };
            // money is never assigned here, so a new User already holds the dictionary and entries
            // are simply added. The zero entry for gems checks that a map value of zero is kept
            // rather than dropped.
            user.user.money[MoneyType.MONEY_TYPE_COINS] = 10;
            user.user.money[MoneyType.MONEY_TYPE_GEMS] = 0;
            var u = RoundTrip<UserData>(user);
            Assert.Equal(3, u.Id);
            Assert.Equal("ash", u.user.nick);
            Assert.Equal(1.5, u.user.timeRegistered);
            // Comparing the whole dictionary shows both keys come back, including the one whose
            // value is zero.
            Assert.Equal(new Dictionary<MoneyType, int> { { MoneyType.MONEY_TYPE_COINS, 10 }, { MoneyType.MONEY_TYPE_GEMS, 0 } }, u.user.money);
            Assert.Equal(-1, u.skillStorage[SkillId.SKILL_MON_VISIBLE_RADIUS].intValSum);
            Assert.Equal(9, u.slotStorage[0].userArtikulid);
            Assert.Equal(new[] { 2, 7 }, u.settings.savedPixelmonDeck);
            Assert.Equal(120, u.stats.metersWalked);
            Assert.Equal(37.6, u.activeLureStorage[0].longitude);

            // A storage table is read the way the table files are loaded: as a bare dictionary.
            var mons = new PixelMonStorageData();
            mons.Data[1] = new PixelMonData { id = 1, title = "a", rarityType = RarityType.EPIC, ElementType = ElementType.FIRE, catchChance = 0.25f };
            mons.Data[2] = new PixelMonData { id = 2, rarityType = RarityType.COMMON };
            // Written as PixelMonStorageData but read as Dictionary<int, PixelMonData>. This
            // passes only if the table serializes in a form that its Data dictionary type can
            // read.
            var table = RoundTrip<Dictionary<int, PixelMonData>>(mons, typeof(Dictionary<int, PixelMonData>));
            // Both the keys and their order 1, 2 are checked.
            Assert.Equal(new[] { 1, 2 }, table.Keys);
            Assert.Equal(RarityType.EPIC, table[1].rarityType);
            Assert.Equal(ElementType.FIRE, table[1].ElementType);
            Assert.Equal(0.25f, table[1].catchChance);
            Assert.Equal(RarityType.COMMON, table[2].rarityType);

            // Unlike the creature table, the map table is read back as its own type, and its
            // groups nest lists three levels deep.
            var maps = new MapStorageData();
            maps.Data[7] = new MapData
            {
                id = 7,
                modeType = MapData.ModeType.CLASSIC_RACE,
                rewardIDs = new List<int> { 4, 5 },
                groupsChestSpawnPoint = new List<GroupChestSpawnPoint>
                {
                    new GroupChestSpawnPoint
                    {
                        min_chest_count = 1, max_chest_count = 2, group_tag = "park",
                        list_spawn_point = new List<ChestSpawnPoint> { new ChestSpawnPoint { prefab_name = "chest", chest_spawn_ids = new List<int> { 3, 8 }, delay = 30 } }
                    }
                }
            };
            var map = RoundTrip<MapStorageData>(maps).Data[7];
            Assert.Equal(new[] { 4, 5 }, map.rewardIDs);
            var group = map.groupsChestSpawnPoint[0];
            Assert.Equal("park", group.group_tag);
            Assert.Equal(2, group.max_chest_count);
            Assert.Equal(new[] { 3, 8 }, group.list_spawn_point[0].chest_spawn_ids);
            Assert.Equal(30, group.list_spawn_point[0].delay);
        }

        [Fact]
        public void EnumsGoOnTheWireByNumber()
        {
            // BonusItemData is written by one generated file and read by another.
            var bonus = new BonusItemData { type = BonusItemType.TYPE_EXP, moneyType = MoneyType.MONEY_TYPE_GEMS, weight = 2 };
            var stream = new MemoryStream();
            new ProtobufSerializer().Serialize(stream, bonus);
            // Only the first six bytes are compared, so anything written after them doesn't affect
            // the check. Equal bytes show that each enum goes on the wire as its number, next to
            // the plain integer weight.
            Assert.Equal(new byte[] { 0x08, 5, 0x10, 0, 0x18, 2 }, stream.ToArray().AsSpan(0, 6).ToArray());
            var back = RoundTrip<BonusItemData>(bonus);
            Assert.Equal(BonusItemType.TYPE_EXP, back.type);
            Assert.Equal(MoneyType.MONEY_TYPE_GEMS, back.moneyType);
        }

        /// <summary>
        /// A number the enum doesn't define makes the read fail with ProtoException instead of
        /// yielding an undefined enum value.
        /// </summary>
        [Fact]
        public void UnknownEnumNumberThrowsOnRead()
        {
            // PixelMonData id = 5, rarityType (field 7) = 9.
            Assert.Throws<ProtoException>(() => Read<PixelMonData>(0x08, 5, 0x38, 9));
        }

        /// <summary>
        /// The bytes of a field the model has no member for are skipped, and reading carries on
        /// with the fields after it.
        /// </summary>
        [Fact]
        public void UnknownFieldIsSkipped()
        {
            // id = 5, field 15 (a string "ab" this model does not know), prefabName = "x".
            var mon = Read<PixelMonData>(0x08, 5, 0x7A, 2, (byte)'a', (byte)'b', 0x12, 1, (byte)'x');
            // Both the field before the unknown one and the field after it must arrive.
            Assert.Equal(5, mon.id);
            Assert.Equal("x", mon.prefabName);
        }
    }
}
