// Writes the reference data set with the game's own ProtobufSerializer, as StorageDataProtobufProvider
// reads it: <out>/scheme.bytes (the DataScheme) and <out>/<record type>.bytes (a Dictionary<K, V>
// of the table's records) for each table. Default <out>: 003_engine/Resources/data/1.
// Run: dotnet run --project tests/DataBuilder [outFolder]
using System;
using System.Collections.Generic;
using System.IO;
using engine.data;
using engine.helpers;

static class Program
{
    static string _out;
    static readonly DataScheme Scheme = new DataScheme { dataInfo = new List<DataSchemeFileInfo>() };

    static void Main(string[] args)
    {
        _out = args.Length > 0 ? args[0] : Path.Combine(Root(), "003_engine", "Resources", "data", AppVersion.DeployVersion);
        Directory.CreateDirectory(_out);

        Table(new Dictionary<string, LocalizationData>
        {
            { "window.pers.error.nick_empty", Text("Введите ник", "Enter a nick") },
            { "window.pers.error.symbols", Text("Ник содержит недопустимые символы", "The nick has forbidden characters") },
            { "ui.btn.ok", Text("ОК", "OK") },
            { "ui.btn.cancel", Text("Отмена", "Cancel") },
        });

        Table(new Dictionary<int, SettingsData>
        {
            { 1, new SettingsData { StartBonusID = 1, StartBonusSkinsID = 2, StartBonusConsumeAstralDoubleID = 3, SpawnMonsBonusID = 4,
                SpawnMonsSmallBonusID = 4, FirstSpawnMonsBonusID = 4, SpawnMonsTrashBonusID = 4, FirstCatchPokemonByTypeBonusID = 5,
                OtherCatchPokemonByTypeBonusID = 5, TrainerBonusID = 6, TrainerSmallBonusID = 6, SpawnGameBonusID = 6,
                SpawnGameSmallBonusID = 6, LureBonusForADS = 7, BankBonusForADS = 5, ShopBonusForADS = 5, CubesCntForAds = 5,
                CubesCntForAdPoint = 3, PixelmonsCnt = 4, ShopVersion = 1 } },
        });

        // Artikuls: creatures 1-4, cube 100, lure 101, bait 102, astral twin 103, skins 200-201, pick 300.
        var artikuls = new Dictionary<int, ArtikulData>();
        Artikul(artikuls, 1, ArtikulType.PIXELMON, "Sparky", 0);
        Artikul(artikuls, 2, ArtikulType.PIXELMON, "Leafy", 0);
        Artikul(artikuls, 3, ArtikulType.PIXELMON, "Blaze", 0);
        Artikul(artikuls, 4, ArtikulType.PIXELMON, "Gloom", 0);
        Artikul(artikuls, 100, ArtikulType.CONSUMABLES, "Cube", 999).skills = new Dictionary<SkillId, SkillData>
        {
            { SkillId.SKILL_MON_VISIBLE_RADIUS, new SkillData { floatValSum = 150, floatValMult = 1, intValMult = 1 } },
            { SkillId.SKILL_MON_INTERACTIVE_RADIUS, new SkillData { floatValSum = 40, floatValMult = 1, intValMult = 1 } },
            { SkillId.SKILL_RADAR_SCALE, new SkillData { floatValSum = 2, floatValMult = 1, intValMult = 1 } },
            { SkillId.SKILL_RADAR_RADIUS, new SkillData { floatValSum = 1.35f, floatValMult = 1, intValMult = 1 } },
        };
        Artikul(artikuls, 101, ArtikulType.CONSUMABLES, "Lure", 20); // ArtikulDefinitions.ArtikulID.LURE
        Artikul(artikuls, 102, ArtikulType.CONSUMABLES, "Bait", 50);
        Artikul(artikuls, 103, ArtikulType.CONSUMABLES, "Astral twin", 5);
        Artikul(artikuls, 200, ArtikulType.SKIN, "Trainer", 1);
        Artikul(artikuls, 201, ArtikulType.SKIN, "Red trainer", 1);
        Artikul(artikuls, 300, ArtikulType.INSTRUMENT_FOR_GAME, "Pick", 10);
        Table(artikuls);

        Table(new Dictionary<int, PixelMonData>
        {
            { 1, Mon(1, "Sparky", RarityType.COMMON, ElementType.STORM, 60) },
            { 2, Mon(2, "Leafy", RarityType.COMMON, ElementType.NATURE, 60) },
            { 3, Mon(3, "Blaze", RarityType.RARE, ElementType.FIRE, 40) },
            { 4, Mon(4, "Gloom", RarityType.EPIC, ElementType.COMMON, 25) },
        });
        Table(new Dictionary<int, CubeData> { { 100, new CubeData { id = 100, prefabName = "Cube" } } });
        Table(new Dictionary<int, LureData>
        {
            { 101, new LureData { id = 101, title = "Lure", lureBonusId = 4, lifeTime = 1800, lureRemoveDistance = 100, prefabName = "Lure",
                minCoolDown = 30, maxCoolDown = 60, maxMonAtLure = 3 } },
        });
        Table(new Dictionary<int, BaitData> { { 102, new BaitData { id = 102, chance = 10 } } });
        Table(new Dictionary<int, AstralTwinData> { { 103, new AstralTwinData { id = 103 } } });
        Table(new Dictionary<int, InstrumentForGameData> { { 300, new InstrumentForGameData { id = 300, durability = 10 } } });
        Table(new Dictionary<int, SkinData>
        {
            { 200, new SkinData { id = 200, skinName = "skin_default", useHat = true, IsDefaultSkin = true } },
            { 201, new SkinData { id = 201, skinName = "skin_red" } },
        });

        // Bonuses: 1 start (items, money, nested 2), 2 start skins, 3 start astral twins, 4 creatures on
        // the map (1 or 2 of them by weight, coins at 50%, experience), 5 catch reward, 6 win, 7 lure.
        Table(new Dictionary<int, BonusData>
        {
            { 1, Bonus(1, 0, 0, Art(100, 10, 10), Art(101, 1, 1), Art(300, 2, 2), Money(MoneyType.MONEY_TYPE_COINS, 100, 100),
                Money(MoneyType.MONEY_TYPE_GEMS, 10, 10), Nested(2)) },
            { 2, Bonus(2, 0, 0, Art(200, 1, 1), Art(201, 1, 1)) },
            { 3, Bonus(3, 0, 0, Art(103, 3, 3)) },
            { 4, Bonus(4, 1, 2, Weighted(Art(1, 1, 1), 5), Weighted(Art(2, 1, 1), 3), Weighted(Art(3, 1, 1), 2),
                Prob(Money(MoneyType.MONEY_TYPE_COINS, 10, 20), 50), Exp(50, 50)) },
            { 5, Bonus(5, 0, 0, Money(MoneyType.MONEY_TYPE_COINS, 20, 20), Money(MoneyType.MONEY_TYPE_ESSENTIAL, 5, 5), Exp(100, 100)) },
            { 6, Bonus(6, 0, 0, Money(MoneyType.MONEY_TYPE_COINS, 50, 50), Exp(150, 150)) },
            { 7, Bonus(7, 0, 0, Art(101, 1, 1)) },
        });

        Table(new Dictionary<int, LevelData>
        {
            { 1, new LevelData { level = 1, expToNextLevel = 100, HPonLevel = 100 } },
            { 2, new LevelData { level = 2, expToNextLevel = 250, HPonLevel = 120 } },
            { 3, new LevelData { level = 3, expToNextLevel = 500, HPonLevel = 140 } },
            { 4, new LevelData { level = 4, expToNextLevel = 1000, HPonLevel = 160 } },
            { 5, new LevelData { level = 5, expToNextLevel = 2000, HPonLevel = 180, isCapLevel = true } },
        });
        Table(new Dictionary<int, LeagueData>
        {
            { 1, League(1, 0, 99) },
            { 2, League(2, 100, 299) },
            { 3, League(3, 300, 600) },
        });
        Table(new Dictionary<string, BankData>
        {
            { "pixelmon.coins.500", new BankData { key = "pixelmon.coins.500", moneyType = MoneyType.MONEY_TYPE_COINS, moneyCount = 500 } },
            { "pixelmon.gems.50", new BankData { key = "pixelmon.gems.50", moneyType = MoneyType.MONEY_TYPE_GEMS, moneyCount = 50 } },
        });
        Table(new Dictionary<int, KitData>
        {
            { 1, new KitData { id = 1, bonusId = 7, moneyType = MoneyType.MONEY_TYPE_COINS, moneyCount = 100, order = 1 } },
            { 2, new KitData { id = 2, bonusId = 3, moneyType = MoneyType.MONEY_TYPE_GEMS, moneyCount = 10, order = 2, isPremium = true } },
        });

        Write("scheme", Scheme);
        Console.WriteLine("Wrote {0} tables to {1}", Scheme.dataInfo.Count, _out);
    }

    #region Tables
    static void Table<K, V>(Dictionary<K, V> table)
    {
        byte[] bytes = Write(typeof(V).ToString(), table);
        Scheme.dataInfo.Add(new DataSchemeFileInfo
        {
            type = typeof(V).ToString(),
            mtime = 1,
            hash_sum = CRC32.Crc32_bitwise(bytes, bytes.Length, 0).ToString("x8")
        });
    }

    static byte[] Write(string name, object data)
    {
        using (var stream = new MemoryStream())
        {
            new ProtobufSerializer().Serialize(stream, data);
            File.WriteAllBytes(Path.Combine(_out, name + ".bytes"), stream.ToArray());
            return stream.ToArray();
        }
    }

    static string Root()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
            dir = dir.Parent;
        return dir.FullName;
    }
    #endregion

    #region Records
    static LocalizationData Text(string ru, string en)
    {
        return new LocalizationData { termData = new Dictionary<string, string> { { "ru", ru }, { "en", en } } };
    }

    static ArtikulData Artikul(Dictionary<int, ArtikulData> table, int id, ArtikulType type, string title, int maxCount)
    {
        return table[id] = new ArtikulData { id = id, artikulType = type, title = title, maxCount = maxCount, imagePath = "icon_" + id };
    }

    /// <summary>
    /// Levels 1-3: HP, the count held to train to the next level, combat power, its essential cost.
    /// </summary>
    static PixelMonData Mon(int id, string title, RarityType rarity, ElementType element, float catchChance)
    {
        var mon = new PixelMonData { id = id, title = title, prefabName = "Pixelmon" + id, iconName = "mon_" + id, catchChance = catchChance,
            runAwayChance = 10, lifeTimeOnMap = 300, rarityType = rarity, ElementType = element, hp = 30, damage = 5, escapeChance = 15,
            levels = new List<PixelmonLevelData>() };
        for (int level = 1; level <= 3; level++)
            mon.levels.Add(new PixelmonLevelData { level = level, hp = 20 + 10 * level + id, monCount = level < 3 ? level + 1 : 0,
                combatPower = 100 * level + 10 * id, essentialCount = 10 * level });
        return mon;
    }

    static LeagueData League(int number, int cupsMin, int cupsMax)
    {
        return new LeagueData { leagueNumber = number, title = "league_" + number, needCupsMin = cupsMin, needCupsMax = cupsMax,
            commonMonLevelMin = number, commonMonLevelMax = number + 1, rareMonLevelMin = number, rareMonLevelMax = number + 1,
            epicMonLevelMin = number, epicMonLevelMax = number, winMapBonusId = 6, winPvpBonusId = 6, winCupsMin = 20, winCupsMax = 30,
            loseCupsMin = 5, loseCupsMax = 10 };
    }

    static BonusData Bonus(int id, int minAmount, int maxAmount, params BonusItemData[] items)
    {
        return new BonusData { id = id, title = "bonus_" + id, minAmount = minAmount, maxAmount = maxAmount, items = new List<BonusItemData>(items) };
    }

    static BonusItemData Art(int artikulId, int min, int max)
    {
        return new BonusItemData { type = BonusItemType.TYPE_ARTIKUL, artikulId = artikulId, minAmount = min, maxAmount = max, prob = 100 };
    }

    static BonusItemData Money(MoneyType type, int min, int max)
    {
        return new BonusItemData { type = BonusItemType.TYPE_MONEY, moneyType = type, minAmount = min, maxAmount = max, prob = 100 };
    }

    static BonusItemData Exp(int min, int max)
    {
        return new BonusItemData { type = BonusItemType.TYPE_EXP, minAmount = min, maxAmount = max, prob = 100 };
    }

    static BonusItemData Nested(int bonusId)
    {
        return new BonusItemData { type = BonusItemType.TYPE_BONUS, bonusId = bonusId, prob = 100 };
    }

    static BonusItemData Weighted(BonusItemData item, int weight)
    {
        item.weight = weight;
        return item;
    }

    static BonusItemData Prob(BonusItemData item, int prob)
    {
        item.prob = prob;
        return item;
    }
    #endregion
}
