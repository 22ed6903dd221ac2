// Writes the reference data set with the game's own ProtobufSerializer, as StorageDataProtobufProvider
// reads it: <out>/scheme.bytes (the DataScheme) and <out>/<record type>.bytes (a Dictionary<K, V>
// of the table's records) for each table. Default <out>: 003_engine/Resources/data/1.
// Run: dotnet run --project tests/DataBuilder [outFolder]
using System;
using System.Collections.Generic;
using System.IO;
using engine.data;
using engine.helpers;

/// <summary>
/// Builds every table of the game's static data in code and serializes each dictionary with
/// ProtobufSerializer into its own file. Each table is also recorded in one shared DataScheme, and
/// the scheme itself is written last. Main fills the tables in turn through Table, which takes the
/// bytes from Write, hashes them with CRC32 and appends an entry for the record type to Scheme; the
/// Records helpers only build records with fixed defaults. Records refer to each other by number,
/// through artikul ids and bonus ids, so a renumbered id must change everywhere it appears.
/// </summary>
static class Program
{
    /// <summary>
    /// The output folder that Write uses; it is null until Main assigns it, so no table may be
    /// written before that.
    /// </summary>
    static string _out;
    /// <summary>
    /// Gets one entry per table as Table runs and is serialized itself at the end of Main, so its
    /// list order is the order the tables were written.
    /// </summary>
    static readonly DataScheme Scheme = new DataScheme { dataInfo = new List<DataSchemeFileInfo>() };

    static void Main(string[] args)
    {
        // The first argument overrides the folder; otherwise the folder sits under the project
        // root found by Root, in a subfolder named by AppVersion.DeployVersion.
        _out = args.Length > 0 ? args[0] : Path.Combine(Root(), "003_engine", "Resources", "data", AppVersion.DeployVersion);
        // Creates the folder and any missing parents, and does nothing if it already exists; files
        // from an earlier run are overwritten one by one, and a file whose table is no longer
        // built stays in place.
        Directory.CreateDirectory(_out);

        // Each term key maps to its Russian and English text. Keys must match the strings looked
        // up elsewhere, including creature titles and the keys built from "rarity_type_" or
        // "money_type_" plus an enum name, so renaming an enum member needs a new key here.
        Table(new Dictionary<string, LocalizationData>
        {
            { "window.pers.error.nick_empty", Text("Введите ник", "Enter a nick") },
            { "window.pers.error.symbols", Text("Ник содержит недопустимые символы", "The nick has forbidden characters") },
            { "ui.btn.ok", Text("ОК", "OK") },
            { "ui.btn.cancel", Text("Отмена", "Cancel") },
            { "ui.btn.close", Text("Закрыть", "Close") },
            { "ui.btn.evolution", Text("Тренировать", "Train") },
            // The map, its messages and notices.
            { "ui.map.ads", Text("+{0} кубов за рекламу", "+{0} cubes for an ad") },
            { "ui.cups_info.title", Text("Кубки", "Cups") },
            { "ui.cups_info.info", Text("Побеждай в боях, чтобы получать кубки", "Win fights to get cups") },
            { "trainer_no_pokemon.title", Text("Мало монстров", "Too few monsters") },
            { "trainer_no_pokemon.info", Text("Для боя нужно поймать 3 монстров", "Catch 3 monsters to fight") },
            { "ads_to_far_away.title", Text("Слишком далеко", "Too far away") },
            { "ads_to_far_away.info", Text("Подойди ближе к кубу", "Come closer to the cube") },
            { "gold_bar_to_far_away.title", Text("Слишком далеко", "Too far away") },
            { "gold_bar_to_far_away.info", Text("Подойди ближе к золоту", "Come closer to the gold") },
            { "ui.no_internet.title", Text("Нет сети", "No connection") },
            { "ui.no_internet.info", Text("Проверь подключение к интернету", "Check your internet connection") },
            { "ui.notify.lure_start", Text("Приманка установлена", "The lure is set") },
            { "ui.notify.lure_start_1", Text("Монстры скоро придут", "Monsters are coming") },
            // The catch: texts, creature names (PixelMonData.title), rarities ("rarity_type_" + RarityType)
            // and the throw bands (CatchChanceModifierData.text).
            { "ui.catch_pokemon.catch", Text("Пойман!", "Caught!") },
            { "ui.catch_pokemon.no_catch", Text("Вырвался!", "Broke free!") },
            { "ui.catch_pokemon.miss", Text("Мимо!", "Miss!") },
            { "ui.catch_pokemon.miss_down", Text("Слишком низко!", "Too low!") },
            { "ui.bait_chance_add", Text("Шанс поимки выше!", "Catch chance up!") },
            { "ui.catch.ads", Text("Нет кубов! +{0} за рекламу", "No cubes! +{0} for an ad") },
            { "ui.pixelmon_escape.title", Text("Сбежал", "Escaped") },
            { "ui.pixelmon_escape", Text("Монстр убежал", "The monster ran away") },
            { "ui.catch.throw_nice", Text("Неплохо!", "Nice!") },
            { "ui.catch.throw_great", Text("Отлично!", "Great!") },
            { "ui.catch.throw_excellent", Text("Превосходно!", "Excellent!") },
            { "ui.catch.throw_curved", Text("Крученый!", "Curveball!") },
            { "Sparky", Text("Искрик", "Sparky") },
            { "Leafy", Text("Листик", "Leafy") },
            { "Blaze", Text("Пламя", "Blaze") },
            { "Gloom", Text("Мрак", "Gloom") },
            { "rarity_type_COMMON", Text("Обычный", "Common") },
            { "rarity_type_RARE", Text("Редкий", "Rare") },
            { "rarity_type_EPIC", Text("Эпический", "Epic") },
            // The deck, the choice of creatures and the training.
            { "ui.deck.my_deck_mons_caught", Text("Поймано: {0}", "Caught: {0}") },
            { "ui.choose_wnd.selected.title", Text("Уже выбран", "Already chosen") },
            { "ui.choose_wnd.selected.info", Text("Этот монстр уже выбран", "This monster is already chosen") },
            { "ui.choose_wnd.no_lives.title", Text("Нет жизней", "No lives") },
            { "ui.choose_wnd.no_lives.info", Text("Монстр без жизней не может драться", "A monster with no lives can't fight") },
            { "ui.evolution.health", Text("Здоровье", "Health") },
            { "ui.evolution.cp", Text("Сила", "Power") },
            { "ui.evolution.level", Text("Уровень", "Level") },
            // The gold bars (the last four are the labels' texts in UIGoldBar.txt, GoldBarResultWindow.txt).
            { "ui.gold_bar.ads", Text("Нет кирок? Смотри рекламу", "No picks? Watch an ad") },
            { "ui.gold_bars.zero", Text("Нет кирок", "No picks") },
            { "ui.gold_bar.start", Text("Бей по слиткам", "Strike the bars") },
            { "ui.gold_bar.game", Text("Бей ещё!", "Keep striking!") },
            { "ui.gold_bar.no_pick", Text("Нужна кирка", "You need a pick") },
            { "ui.gold_bar.result", Text("Добыча", "Loot") },
            // The settings (the title in SettingsWindow.txt, SettingsWindow's labels).
            { "ui.settings.title", Text("Настройки", "Settings") },
            { "ui.settings.sound_on", Text("Звук: вкл", "Sound: on") },
            { "ui.settings.sound_off", Text("Звук: выкл", "Sound: off") },
            { "ui.settings.music_on", Text("Музыка: вкл", "Music: on") },
            { "ui.settings.music_off", Text("Музыка: выкл", "Music: off") },
            { "ui.settings.joystick_left", Text("Джойстик: слева", "Joystick: left") },
            { "ui.settings.joystick_right", Text("Джойстик: справа", "Joystick: right") },
            // The shop: the prices' money ("money_type_" + MoneyType) and the refusal.
            { "money_type_MONEY_TYPE_COINS", Text("монет", "coins") },
            { "money_type_MONEY_TYPE_GEMS", Text("кристаллов", "gems") },
            { "ui.shop.no_money.title", Text("Не хватает денег", "Not enough money") },
            { "ui.shop.no_money.info", Text("Пополни счёт в банке", "Top up in the bank") },
            // The tutorial (TutorialController).
            { "tutorial.welcome", Text("Привет! Лови монстров вокруг себя", "Hi! Catch the monsters around you") },
            { "tutorial.zoom", Text("Камера приближается", "The camera zooms in closer") },
            { "tutorial.catch", Text("Нажми на монстра", "Tap the monster") },
            { "tutorial.astral_twin", Text("Это твой астральный двойник", "This is your astral twin") },
            { "tutorial.train", Text("Тренируй монстра", "Train your monster") },
        });

        // A single settings record under key 1; its bonus ID fields point at keys of the bonus
        // table built below (several share 4, 5, 8 or 9), so changing a bonus id there means
        // changing it here too.
        Table(new Dictionary<int, SettingsData>
        {
            { 1, new SettingsData { StartBonusID = 1, StartBonusSkinsID = 2, StartBonusConsumeAstralDoubleID = 3, SpawnMonsBonusID = 4,
                SpawnMonsSmallBonusID = 4, FirstSpawnMonsBonusID = 4, SpawnMonsTrashBonusID = 4, FirstCatchPokemonByTypeBonusID = 5,
                OtherCatchPokemonByTypeBonusID = 5, TrainerBonusID = 8, TrainerSmallBonusID = 8, SpawnGameBonusID = 9,
                SpawnGameSmallBonusID = 9, LureBonusForADS = 7, BankBonusForADS = 5, ShopBonusForADS = 5, CubesCntForAds = 5,
                CubesCntForAdPoint = 3, PixelmonsCnt = 4, ShopVersion = 1 } },
        });

        // Artikuls: creatures 1-4, cube 100, lure 101, bait 102, astral twin 103, skins 200-201, pick 300,
        // trainer 400, gold-bar game 500.
        var artikuls = new Dictionary<int, ArtikulData>();
        // Creature artikul ids 1-4 are also the PixelMonData keys, and their titles are
        // localization keys, so all three must change together.
        Artikul(artikuls, 1, ArtikulType.PIXELMON, "Sparky", 0);
        Artikul(artikuls, 2, ArtikulType.PIXELMON, "Leafy", 0);
        Artikul(artikuls, 3, ArtikulType.PIXELMON, "Blaze", 0);
        Artikul(artikuls, 4, ArtikulType.PIXELMON, "Gloom", 0);
        // Artikul returns the record it stored, which lets the cube get its skills dictionary in
        // the same statement.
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
        Artikul(artikuls, 400, ArtikulType.TRAINER, "Coach", 0);
        // No type for a mini game: its artikul only passes through the spawn bonus (BonusResult.artikuls).
        Artikul(artikuls, 500, ArtikulType.CONSUMABLES, "Gold bars", 0);
        // Called only after every artikul is added, since Table serializes the dictionary as it
        // stands at the call.
        Table(artikuls);

        // Catch chance falls with rarity: 60 for both commons, 40 for the rare one, 25 for the
        // epic one; every other field comes from Mon.
        Table(new Dictionary<int, PixelMonData>
        {
            { 1, Mon(1, "Sparky", RarityType.COMMON, ElementType.STORM, 60) },
            { 2, Mon(2, "Leafy", RarityType.COMMON, ElementType.NATURE, 60) },
            { 3, Mon(3, "Blaze", RarityType.RARE, ElementType.FIRE, 40) },
            { 4, Mon(4, "Gloom", RarityType.EPIC, ElementType.COMMON, 25) },
        });
        // Keyed by the cube's artikul id 100, as each per-item table below is keyed by its own
        // artikul id.
        Table(new Dictionary<int, CubeData> { { 100, new CubeData { id = 100, prefabName = "Cube" } } });
        // lureBonusId 4 reuses the map creature bonus, the same id that SpawnMonsBonusID names.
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
        Table(new Dictionary<int, TrainerData>
        {
            { 400, new TrainerData { id = 400, prefabName = "Trainer", title = "Coach", lifeTimeOnMap = 3000 } },
        });
        // Game 500 matches the artikul that bonus 9 hands out; 12 is the win bonus and 11 the
        // bonus each bar drops.
        Table(new Dictionary<int, MiniGameData> { { 500, GoldBars(500, 12, 11) } });
        // Straight throws by the circle's scale at release (ids 2 and 3 have their own labels), and curved ones.
        Table(new Dictionary<int, CatchChanceModifierData>
        {
            { 1, Throw(1, 10, "ui.catch.throw_nice", 61, 100, false) },
            { 2, Throw(2, 20, "ui.catch.throw_great", 31, 60, false) },
            { 3, Throw(3, 30, "ui.catch.throw_excellent", 0, 30, false) },
            { 4, Throw(4, 15, "ui.catch.throw_curved", 0, 100, true) },
        });

        // Bonuses: 1 start (items, money, nested 2), 2 start skins, 3 start astral twins, 4 creatures on
        // the map (1 or 2 of them by weight, coins at 50%, experience), 5 catch reward, 6 win, 7 lure,
        // 8 trainers on the map, 9 games on the map, 11 a gold bar, 12 the gold-bar win, 13-14 chests
        // of the race map, 15 the race's extra reward, 16-18 the shop's kits of cubes, bait and picks.
        // (10: MapPointSpawnController's fixed id.)
        Table(new Dictionary<int, BonusData>
        {
            { 1, Bonus(1, 0, 0, Art(100, 10, 10), Art(101, 1, 1), Art(300, 2, 2), Money(MoneyType.MONEY_TYPE_COINS, 100, 100),
                Money(MoneyType.MONEY_TYPE_GEMS, 10, 10), Nested(2)) },
            { 2, Bonus(2, 0, 0, Art(200, 1, 1), Art(201, 1, 1)) },
            { 3, Bonus(3, 0, 0, Art(103, 3, 3)) },
            { 4, Bonus(4, 1, 2, Weighted(Art(1, 1, 1), 5), Weighted(Art(2, 1, 1), 3), Weighted(Art(3, 1, 1), 2), Weighted(Art(4, 1, 1), 1),
                Prob(Money(MoneyType.MONEY_TYPE_COINS, 10, 20), 50), Exp(50, 50)) },
            { 5, Bonus(5, 0, 0, Money(MoneyType.MONEY_TYPE_COINS, 20, 20), Money(MoneyType.MONEY_TYPE_ESSENTIAL, 5, 5), Exp(100, 100)) },
            { 6, Bonus(6, 0, 0, Money(MoneyType.MONEY_TYPE_COINS, 50, 50), Exp(150, 150)) },
            { 7, Bonus(7, 0, 0, Art(101, 1, 1)) },
            { 8, Bonus(8, 0, 0, Art(400, 1, 1)) },
            { 9, Bonus(9, 0, 0, Art(500, 1, 1)) },
            { 11, Bonus(11, 0, 0, Money(MoneyType.MONEY_TYPE_COINS, 10, 20)) },
            { 12, Bonus(12, 0, 0, Money(MoneyType.MONEY_TYPE_COINS, 50, 100), Exp(100, 100)) },
            { 13, Bonus(13, 0, 0, Art(100, 2, 3)) },
            { 14, Bonus(14, 0, 0, Art(100, 3, 5), Art(101, 1, 1)) },
            { 15, Bonus(15, 0, 0, Money(MoneyType.MONEY_TYPE_GEMS, 5, 5)) },
            { 16, Bonus(16, 0, 0, Art(100, 10, 10)) },
            { 17, Bonus(17, 0, 0, Art(102, 3, 3)) },
            { 18, Bonus(18, 0, 0, Art(300, 2, 2)) },
        });

        // Five levels, the last flagged as the cap; HP rises by 20 per level.
        Table(new Dictionary<int, LevelData>
        {
            { 1, new LevelData { level = 1, expToNextLevel = 100, HPonLevel = 100 } },
            { 2, new LevelData { level = 2, expToNextLevel = 250, HPonLevel = 120 } },
            { 3, new LevelData { level = 3, expToNextLevel = 500, HPonLevel = 140 } },
            { 4, new LevelData { level = 4, expToNextLevel = 1000, HPonLevel = 160 } },
            { 5, new LevelData { level = 5, expToNextLevel = 2000, HPonLevel = 180, isCapLevel = true } },
        });
        // Cup ranges touch without overlapping: 0-99, 100-299, 300-600; a count above 600 falls in
        // none of them.
        Table(new Dictionary<int, LeagueData>
        {
            { 1, League(1, 0, 99) },
            { 2, League(2, 100, 299) },
            { 3, League(3, 300, 600) },
        });
        // Keyed by the same string as each record's key field, so the two must stay equal.
        Table(new Dictionary<string, BankData>
        {
            { "pixelmon.coins.500", new BankData { key = "pixelmon.coins.500", moneyType = MoneyType.MONEY_TYPE_COINS, moneyCount = 500 } },
            { "pixelmon.gems.50", new BankData { key = "pixelmon.gems.50", moneyType = MoneyType.MONEY_TYPE_GEMS, moneyCount = 50 } },
        });
        // order runs 1 to 5 in step with the ids; kit 2 is the only premium one and sells bonus 3,
        // while kits 3-5 sell the shop bonuses 16-18.
        Table(new Dictionary<int, KitData>
        {
            { 1, new KitData { id = 1, bonusId = 7, moneyType = MoneyType.MONEY_TYPE_COINS, moneyCount = 100, order = 1 } },
            { 2, new KitData { id = 2, bonusId = 3, moneyType = MoneyType.MONEY_TYPE_GEMS, moneyCount = 10, order = 2, isPremium = true } },
            { 3, new KitData { id = 3, bonusId = 16, moneyType = MoneyType.MONEY_TYPE_COINS, moneyCount = 50, order = 3 } },
            { 4, new KitData { id = 4, bonusId = 17, moneyType = MoneyType.MONEY_TYPE_COINS, moneyCount = 30, order = 4 } },
            { 5, new KitData { id = 5, bonusId = 18, moneyType = MoneyType.MONEY_TYPE_GEMS, moneyCount = 5, order = 5 } },
        });

        // The race map 1: scene RaceMap1, its mode, reward, no bots (an empty botIDs is not written, so it
        // reads back null), and chests at ChestPoint1-3 of group "chests_1" (kind 1 common, kind 2 rare);
        // a chest scatters a bonus on the map for each artikul of its bonus, so the BonusOnMapData ids are
        // those artikul ids.
        Table(new Dictionary<int, MapSettingsData> { { 1, new MapSettingsData { sceneName = "RaceMap1", title = "Race 1" } } });
        // Mode 1, which MapData refers to through modeDataSettingID.
        Table(new Dictionary<int, ModeSettingsData> { { 1, new ModeSettingsData { limitStartTime = 10, limitTime = 90, limitPlayers = 4 } } });
        // Reward 1, listed in MapData.rewardIDs, names bonus 6 and the extra bonus 15.
        Table(new Dictionary<int, MapRewardData> { { 1, new MapRewardData { finishRaceTime = 60, bonusId = 6, extraBonusId = 15 } } });
        // An empty table is still serialized and listed in the scheme, so this type has its file.
        Table(new Dictionary<int, NPCData>());
        // The chest group allows 1 to 3 chests; ChestPoint3 lists both chest kinds 1 and 2, the
        // other points only kind 1.
        Table(new Dictionary<int, MapData>
        {
            { 1, new MapData { id = 1, mapDataSettingID = 1, modeDataSettingID = 1, modeType = MapData.ModeType.CLASSIC_RACE,
                rewardIDs = new List<int> { 1 }, botIDs = new List<int>(), groupsChestSpawnPoint = new List<GroupChestSpawnPoint>
                { ChestGroup("chests_1", 1, 3, ChestPoint("ChestPoint1", 1), ChestPoint("ChestPoint2", 1), ChestPoint("ChestPoint3", 1, 2)) } } },
        });
        // Keys are the ids listed in ChestPoint's chest_spawn_ids; chance is 3 against 1, and each
        // entry names the ChestOnMapData it places.
        Table(new Dictionary<int, ChestSpawnData>
        {
            { 1, new ChestSpawnData { chance = 3, chestOnMapId = 1 } },
            { 2, new ChestSpawnData { chance = 1, chestOnMapId = 2 } },
        });
        // Chest 1 holds bonus 13 and chest 2 holds bonus 14.
        Table(new Dictionary<int, ChestOnMapData>
        {
            { 1, new ChestOnMapData { id = 1, prefabName = "Chest", bonusId = 13 } },
            { 2, new ChestOnMapData { id = 2, prefabName = "Chest", bonusId = 14 } },
        });
        // Keys 100 and 101 are the cube and lure artikuls that bonuses 13 and 14 contain.
        Table(new Dictionary<int, BonusOnMapData>
        {
            { 100, new BonusOnMapData { id = 100, prefabName = "Bonus", artikulId = 100 } },
            { 101, new BonusOnMapData { id = 101, prefabName = "Bonus", artikulId = 101 } },
        });

        // Written after every Table call so dataInfo holds an entry for each table; the scheme
        // itself gets no entry.
        Write("scheme", Scheme);
        // The count equals the number of Table calls made above.
        Console.WriteLine("Wrote {0} tables to {1}", Scheme.dataInfo.Count, _out);
    }

    #region Tables
    /// <summary>
    /// Writes the file under the full name of V and appends its scheme entry, so the file name and
    /// the entry's type are the same string. mtime is a fixed 1, and hash_sum is the CRC32 of the
    /// exact bytes written as eight lowercase hex digits, so a CRC of 0x1A2B gives "00001a2b".
    /// Calling this twice for the same V overwrites the file but adds a second entry.
    /// </summary>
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

    /// <summary>
    /// Serializes data into memory, saves it as name plus ".bytes" in _out and returns those same
    /// bytes, so the caller hashes exactly what is on disk.
    /// </summary>
    static byte[] Write(string name, object data)
    {
        using (var stream = new MemoryStream())
        {
            new ProtobufSerializer().Serialize(stream, data);
            File.WriteAllBytes(Path.Combine(_out, name + ".bytes"), stream.ToArray());
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Walks up from the build output folder one parent at a time until it reaches the folder that
    /// holds Game.csproj.
    /// </summary>
    static string Root()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
            dir = dir.Parent;
        return dir.FullName;
    }
    #endregion

    #region Records
    /// <summary>
    /// Builds one localization entry with the two languages keyed "ru" and "en".
    /// </summary>
    static LocalizationData Text(string ru, string en)
    {
        return new LocalizationData { termData = new Dictionary<string, string> { { "ru", ru }, { "en", en } } };
    }

    /// <summary>
    /// Stores the record through the indexer, so a repeated id replaces the earlier record rather
    /// than throwing, and returns it for further setup; every icon path is "icon_" plus the id.
    /// </summary>
    static ArtikulData Artikul(Dictionary<int, ArtikulData> table, int id, ArtikulType type, string title, int maxCount)
    {
        return table[id] = new ArtikulData { id = id, artikulType = type, title = title, maxCount = maxCount, imagePath = "icon_" + id };
    }

    /// <summary>
    /// Levels 1-3: HP, the count held to train to the next level, combat power, its essential cost.
    /// </summary>
    static PixelMonData Mon(int id, string title, RarityType rarity, ElementType element, float catchChance)
    {
        // All creatures share these base stats; only the id, title, rarity, element and catch
        // chance differ, and the prefab and icon names are built from the id.
        var mon = new PixelMonData { id = id, title = title, prefabName = "Pixelmon" + id, iconName = "mon_" + id, catchChance = catchChance,
            runAwayChance = 10, lifeTimeOnMap = 300, rarityType = rarity, ElementType = element, hp = 30, damage = 5, escapeChance = 15,
            levels = new List<PixelmonLevelData>() };
        // Per level: hp = 20 + 10*level + id, monCount = level + 1 below level 3 and 0 at 3,
        // combatPower = 100*level + 10*id, essentialCount = 10*level. For Blaze (id 3) at level 2
        // this gives hp 43, monCount 3, combatPower 230 and essentialCount 20.
        for (int level = 1; level <= 3; level++)
            mon.levels.Add(new PixelmonLevelData { level = level, hp = 20 + 10 * level + id, monCount = level < 3 ? level + 1 : 0,
                combatPower = 100 * level + 10 * id, essentialCount = 10 * level });
        return mon;
    }

    static LeagueData League(int number, int cupsMin, int cupsMax)
    {
        // League n allows common and rare creature levels n to n+1 and epic level exactly n; for
        // league 2 that is common 2-3 and epic 2. The win and PvP bonuses are both 6, and the cup
        // gains and losses are the same in every league.
        return new LeagueData { leagueNumber = number, title = "league_" + number, needCupsMin = cupsMin, needCupsMax = cupsMax,
            commonMonLevelMin = number, commonMonLevelMax = number + 1, rareMonLevelMin = number, rareMonLevelMax = number + 1,
            epicMonLevelMin = number, epicMonLevelMax = number, winMapBonusId = 6, winPvpBonusId = 6, winCupsMin = 20, winCupsMax = 30,
            loseCupsMin = 5, loseCupsMax = 10 };
    }

    /// <summary>
    /// Three bars (num 1-3) of 2-3 strikes, each dropping the bar bonus.
    /// </summary>
    static MiniGameData GoldBars(int id, int winBonusId, int barBonusId)
    {
        // The loop adds three bars numbered 1-3 to game.bars, each needing 2-3 strikes and
        // dropping barBonusId.
        var game = new MiniGameData { id = id, prefab = "GoldBars", mapPrefab = "Prefabs/Games/GoldBarPoint", winBonusId = winBonusId };
        for (int num = 1; num <= 3; num++)
            game.bars.Add(new GoldBarData { num = num, durabilityMin = 2, durabilityMax = 3, bonusId = barBonusId });
        return game;
    }

    /// <summary>
    /// Copies its arguments into a record; text is a localization key, and rotate marks the curved
    /// throw.
    /// </summary>
    static CatchChanceModifierData Throw(int id, int chance, string text, int scaleMin, int scaleMax, bool rotate)
    {
        return new CatchChanceModifierData { id = id, chance = chance, text = text, scaleMin = scaleMin, scaleMax = scaleMax, rotate = rotate };
    }

    /// <summary>
    /// The points are copied into a new list, so the params array is not kept.
    /// </summary>
    static GroupChestSpawnPoint ChestGroup(string tag, int min, int max, params ChestSpawnPoint[] points)
    {
        return new GroupChestSpawnPoint { group_tag = tag, min_chest_count = min, max_chest_count = max, list_spawn_point = new List<ChestSpawnPoint>(points) };
    }

    /// <summary>
    /// delay is always 0, and the spawn ids are copied into a new list.
    /// </summary>
    static ChestSpawnPoint ChestPoint(string name, params int[] chestSpawnIds)
    {
        return new ChestSpawnPoint { prefab_name = name, chest_spawn_ids = new List<int>(chestSpawnIds), delay = 0 };
    }

    /// <summary>
    /// The title is "bonus_" plus the id, and the items are copied into a new list.
    /// </summary>
    static BonusData Bonus(int id, int minAmount, int maxAmount, params BonusItemData[] items)
    {
        return new BonusData { id = id, title = "bonus_" + id, minAmount = minAmount, maxAmount = maxAmount, items = new List<BonusItemData>(items) };
    }

    /// <summary>
    /// Art, Money, Exp and Nested all start with prob 100; Prob and Weighted change an item after
    /// it is built.
    /// </summary>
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

    /// <summary>
    /// Sets weight on the item passed in and returns that same instance, so it must wrap a freshly
    /// built item, as bonus 4 does, and never one shared with another bonus.
    /// </summary>
    static BonusItemData Weighted(BonusItemData item, int weight)
    {
        item.weight = weight;
        return item;
    }

    /// <summary>
    /// In bonus 4 only the coins drop to prob 50, while the weighted creatures and the experience
    /// keep 100.
    /// </summary>
    static BonusItemData Prob(BonusItemData item, int prob)
    {
        item.prob = prob;
        return item;
    }
    #endregion
}
