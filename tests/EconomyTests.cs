// Tests of the user and the economy (issue 5): jobs N1-N11 and O3 of ../shared/gaps/jobs.md, then
// their rules, with the reference data set of 003_engine/Resources/data/1 loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using engine.data;
using engine.helpers;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every table made anew: the reference tables from the data set, the user tables from the
    /// SQLite file of the given folder (as the start's StorageController fills them).
    /// </summary>
    static class EconomyHost
    {
        /// <summary>
        /// Walks up from the test binaries' folder until it finds the folder holding Game.csproj,
        /// then points into the data set folder named by AppVersion.DeployVersion.
        /// </summary>
        static string DataSet
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "003_engine", "Resources", "data", AppVersion.DeployVersion);
            }
        }

        /// <summary>
        /// Gives every call its own new folder under the temp path, so its database starts without
        /// a user. It then loads every table and seeds Unity's random generator with 7, so rolls
        /// and draws repeat from run to run.
        /// </summary>
        public static string Start()
        {
            var dir = Path.Combine(Path.GetTempPath(), "economy-tests", Guid.NewGuid().ToString("N"));
            Load(dir);
            UnityEngine.Random.InitState(7);
            return dir;
        }

        /// <summary>
        /// Builds every table anew. Calling it again on a folder a test already used acts as a
        /// restart: user tables reread what was saved in that folder.
        /// </summary>
        public static void Load(string dir)
        {
            UnityHost.Init(dir, Path.Combine(dir, "res"));
            var db = new SQLiteDBConnection();
            db.Open("user");
            // The generic Deserialize method is looked up once, then closed over each table's
            // dictionary type below, because the key and value types are only known at run time.
            var deserialize = typeof(ProtobufDataSerializer).GetMethod("Deserialize");
            // Only concrete, closed subclasses of StorageData<,> are created, since abstract and
            // open generic types cannot be instantiated.
            foreach (var type in Utility.GetListSubclassByRawGeneric(typeof(StorageData<,>)).Where(t => !t.IsAbstract && !t.IsGenericType))
            {
                var table = (IStorageData)Activator.CreateInstance(type);
                // A user table gets the class name as its table name, plus the shared connection
                // and the serializer. InitData with no argument then fills it from the database,
                // and the file lookup is skipped.
                var user = table as IUserLocalStorageData;
                if (user != null)
                {
                    user.TableName = type.Name;
                    user.SqlConnect = db;
                    user.Serializer = ProtobufDataSerializer.Get;
                    table.InitData();
                    continue;
                }
                // For a reference table, the base type's generic arguments give the key and value
                // types. The file name is the value type's Type.ToString() plus .bytes.
                var args = type.BaseType.GetGenericArguments();
                var file = Path.Combine(DataSet, args[1] + ".bytes");
                // A reference table with no file in the data set is left without InitData being
                // called.
                if (File.Exists(file))
                    table.InitData(deserialize.MakeGenericMethod(typeof(Dictionary<,>).MakeGenericType(args))
                        .Invoke(ProtobufDataSerializer.Get, new object[] { File.ReadAllBytes(file) }));
            }
        }

        /// <summary>
        /// Reads through the controller on every access, so after a reload it returns the reloaded
        /// user.
        /// </summary>
        public static UserData User { get { return UserController.Get.CurrentUser; } }

        public static int Count(int artikulId) { return UserArtikulController.Get.GetUserArtikulCount(artikulId); }
    }

    /// <summary>
    /// xUnit doesn't run tests of one collection in parallel. This matters here because every
    /// controller and table is a shared instance that each test replaces.
    /// </summary>
    [Collection("Unity")]
    public class EconomyTests
    {
        /// <summary>
        /// Artikul ids from the reference data set that the tests count or use.
        /// </summary>
        const int Cube = 100, Lure = 101, AstralTwin = 103, Pick = 300;

        /// <summary>
        /// Starts a new host and creates a user, which grants the start items and money the tests
        /// measure against. It returns the folder so a test can reload it.
        /// </summary>
        static string NewUser()
        {
            var dir = EconomyHost.Start();
            UserController.Get.InitUserData("Ash");
            return dir;
        }

        /// <summary>
        /// Builds an item that yields exactly one unit. id goes into both artikulId and bonusId, so
        /// the same helper serves artikul and nested-bonus items. With prob 0 the item is never
        /// granted, as the bonus-roll test relies on.
        /// </summary>
        static BonusItemData Item(BonusItemType type, int id, int weight = 0, int prob = 100)
        {
            return new BonusItemData { type = type, artikulId = id, bonusId = id, moneyType = MoneyType.MONEY_TYPE_COINS, minAmount = 1, maxAmount = 1, weight = weight, prob = prob };
        }

        #region Jobs

        [Fact]
        public void N1_NewUserGetsTheStartBonusesAndIsFoundOnTheNextStart()
        {
            var dir = NewUser();
            Assert.Equal(100, UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS));
            Assert.Equal(10, UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_GEMS));
            Assert.Equal(10, EconomyHost.Count(Cube));
            Assert.Equal(200, UserController.Get.GetCurrentActiveSkinId());

            // Reloading the same folder must find the saved user. InitUserData without a nickname
            // then loads that user instead of creating one.
            EconomyHost.Load(dir);
            Assert.True(UserController.Get.HasUserData);
            UserController.Get.InitUserData();
            Assert.Equal("Ash", EconomyHost.User.user.nick);
            Assert.Equal(1, EconomyHost.User.user.league);
            Assert.Equal(10, EconomyHost.Count(Cube));
            Assert.Equal(2, UserArtikulController.Get.GetUserArtikulsByArtikulType(ArtikulType.SKIN).Count);
            Assert.Equal("skin_default", UserController.Get.GetActiveSkin().skinName);
        }

        [Fact]
        public void N1_AfterClearDBAndANewInitANewUserIsMadeAgain()
        {
            // Unlike EconomyHost.Load, this goes through the engine's own storage start. The
            // host's resource folder is the project's Resources, and the tables come from
            // EngineHost.InitStorage.
            string dir = EconomyHost.Start(), root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
            UnityHost.Init(dir, Path.Combine(root, "003_engine", "Resources"));
            new GameObject("Init").AddComponent<InitController>().enabled = false;
            EngineHost.InitStorage(AppVersion.DeployVersion);
            UserController.Get.InitUserData("Ash");

            // After the database is cleared, starting storage again with false must find no user,
            // so the next InitUserData creates one under the new nickname.
            StorageController.Get.StorageDataSQLiteProvider.ClearDB();
            EngineHost.InitStorage(AppVersion.DeployVersion, false);
            Assert.False(UserController.Get.HasUserData);
            UserController.Get.InitUserData("Misty");
            Assert.Equal("Misty", EconomyHost.User.user.nick);
        }

        [Fact]
        public void N2_NewCreatureStackStartsAtLevelOneWithItsHpAndIsNew()
        {
            NewUser();
            var changes = new List<int>();
            // e.count is the amount actually added, not the new total; adding two of creature 3
            // must raise one event with 2.
            Action<UserArtikulController.EventData> onChanged = e => changes.Add(e.count);
            UserArtikulController.Subscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, onChanged);
            UserArtikulController.Get.AddUserArtikulByArtikulId(3, 2);
            UserArtikulController.Unsubscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, onChanged);

            var stack = UserArtikulController.Get.GetUserArtikulByArtikulId(3);
            Assert.Equal(new[] { 2 }, changes);
            // A new stack is at level one and takes its hp from creature 3's level-one row.
            Assert.Equal(1, UserArtikulController.Get.GetUserArtikulLevel(3));
            Assert.Equal(UserPixelmonController.Get.GetPixelmonLevelByLevel(3, 1).hp, stack.hp);
            Assert.True(stack.isNew);
            UserArtikulController.Get.SetArtikulNotNew(3);
            Assert.False(UserArtikulController.Get.GetUserArtikulByArtikulId(3).isNew);
        }

        [Fact]
        public void N3_LureIsSpentAndPlacedAtTheCoordinates()
        {
            NewUser();
            int placed = 0;
            Action<UserLureController.EventData> onAdd = e => placed = e.artikulId;
            UserLureController.Subscribe(UserLureController.EventType.ADD_LURE, onAdd);
            // Placing a lure spends the user's only start lure. The ADD_LURE event's artikulId
            // equals the placed lure's Id.
            UserLureController.Get.UseLureAtGeoCoordinates(55.75, 37.61);
            UserLureController.Unsubscribe(UserLureController.EventType.ADD_LURE, onAdd);

            Assert.Equal(0, UserArtikulController.Get.GetLuresCount());
            var lure = UserLureController.Get.GetActiveLures().Single();
            Assert.Equal(placed, lure.Id);
            Assert.Equal(55.75, lure.latitude);
        }

        [Fact]
        public void N4_BitesWearThePickAndUseUpAUnitAtEachDurability()
        {
            NewUser();
            // The start grants two common picks. Ten bites use up the first pick's durability,
            // leaving one pick at its full durability of 10.
            Assert.Equal(2, UserPickController.Get.GetCommonPickCount);
            for (int i = 0; i < 10; i++)
                UserPickController.Get.BiteWithCommonPike();
            Assert.Equal(1, UserPickController.Get.GetCommonPickCount);
            Assert.Equal(10, UserPickController.Get.GetCommonPickLastDurability);
        }

        [Fact]
        public void N5_MenuBadgeCountsNewCreaturesAndUnseenShop()
        {
            NewUser();
            UserArtikulController.Get.AddUserArtikulByArtikulId(1, 1);
            // Creature 1 is the one new creature, and every kit in KitStorageData counts once as
            // unseen shop content. Resetting the shop count leaves only the creature.
            Assert.Equal(1 + KitStorageData.Get.Data.Count, UserBtnNotifController.Get.MenuBtnCnt());
            UserBtnNotifController.Get.ResetShopBtnCnt();
            Assert.Equal(1, UserBtnNotifController.Get.MenuBtnCnt());
        }

        [Fact]
        public void N6_PatchesAreRecordedAndGrantTheAstralTwins()
        {
            NewUser();
            // A new user has patches 1 to 3 recorded, and between them they grant three astral
            // twins.
            Assert.Equal(new[] { 1, 2, 3 }, UserPatchesStorageData.Get.GetValues().Select(p => p.patchId).OrderBy(id => id));
            Assert.Equal(3, EconomyHost.Count(AstralTwin));
        }

        [Fact]
        public void N7_BonusRollGrantsItemsMoneyAndExperience()
        {
            NewUser();
            // SpawnMonsBonus is rolled and then applied. The count check treats each granted
            // artikul as one the new user didn't already hold.
            var result = BonusController.Get.ProcessBonus(SettingsController.Get.SpawnMonsBonus).Apply();
            Assert.NotEmpty(result.artikuls);
            foreach (var item in result.artikuls)
                Assert.Equal(item.Value, EconomyHost.Count(item.Key));
            // Coins are the start's 100 plus all rolled money. 50 is the user's whole experience
            // after this one bonus.
            Assert.Equal(100 + result.money.Values.Sum(), UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS));
            Assert.Equal(50, UserController.Get.GetUserExp());
        }

        [Fact]
        public void N8_WinGrantsTheLeagueBonusAndCupsAndLossTakesCups()
        {
            NewUser();
            BonusResult bonus;
            // A win returns 20 to 30 cups and brings experience to 150. A loss returns a negative
            // change of 5 to 10. The cups end as the sum of the two, so a new user starts at zero
            // cups.
            int won = LeagueController.Get.ProcessWin(true, out bonus);
            Assert.InRange(won, 20, 30);
            Assert.Equal(150, UserController.Get.GetUserExp());
            int lost = LeagueController.Get.ProcessLose(false);
            Assert.InRange(lost, -10, -5);
            Assert.Equal(won + lost, EconomyHost.User.user.cups);
        }

        [Fact]
        public void N9_ExperienceMovesTheLevelThroughTheLevelTable()
        {
            NewUser();
            // 260 experience is level 3 in the level table, and negative experience gives level 1.
            UserController.Get.SetUserExp(260);
            Assert.Equal(3, UserController.Get.GetUserLevel());
            UserController.Get.SetUserExp(-200);
            Assert.Equal(1, UserController.Get.GetUserLevel());
        }

        [Fact]
        public void N10_MapLinksResolveSettingsRewardsAndBots()
        {
            EconomyHost.Start();
            // Rows are written straight into the loaded tables. Links are then resolved twice: the
            // second call must not add rewards or bots again, while the two bot ids of 7 still
            // give two entries.
            MapSettingsStorageData.Get.Data[4] = new MapSettingsData { sceneName = "RaceMap1" };
            ModeSettingsStorageData.Get.Data[5] = new ModeSettingsData { limitTime = 90 };
            MapRewardStorageData.Get.Data[6] = new MapRewardData { bonusId = 6 };
            NPCDataStorageData.Get.Data[7] = new NPCData { id = 7 };
            MapStorageData.Get.Data[1] = new MapData { id = 1, mapDataSettingID = 4, modeDataSettingID = 5, rewardIDs = new List<int> { 6 }, botIDs = new List<int> { 7, 7 } };
            MapDataController.Get.SetInnerLinks();
            MapDataController.Get.SetInnerLinks();

            var map = MapDataController.Get.GetMapBytID(1);
            Assert.Equal("RaceMap1", map.mapData.sceneName);
            Assert.Equal(90, map.modeSettings.limitTime);
            Assert.Equal(6, map.mapRewards.Single().bonusId);
            Assert.Equal(2, map.botListData.Count);
        }

        [Fact]
        public void N11_RandomValidMonSkipsHiddenAndInvalidMons()
        {
            EconomyHost.Start();
            // hideMons is shared state on the controller, so the test empties it again at the end.
            // With 1 and 2 hidden and 3 excluded, 4 is returned; once 4 is excluded as well, there
            // is no valid mon left and the result is null.
            CustomContentController.Get.hideMons = new List<int> { 1, 2 };
            Assert.Equal(4, CustomContentController.Get.GetRandomValidMon(new HashSet<int> { 3 }).id);
            Assert.Null(CustomContentController.Get.GetRandomValidMon(new HashSet<int> { 3, 4 }));
            CustomContentController.Get.hideMons = new List<int>();
        }

        [Fact]
        public void O3_PaymentIsRecordedWithTheBankPositionAndKept()
        {
            var dir = NewUser();
            // The stored payment takes gems and 50 from the product, plus the deploy version and
            // the sent flag set by FlurryStatSent. It is still there after the folder is reloaded,
            // so it was saved.
            var product = new UM_InAppProduct { id = "pixelmon.gems.50", ActualPrice = "0.99" };
            UserPaymentsController.Get.AddPayment(new UM_PurchaseResult { isSuccess = true, product = product, TransactionId = "t1" }, false);
            UserPaymentsController.Get.FlurryStatSent("t1");

            EconomyHost.Load(dir);
            var payment = UserPaymentsStorageData.Get.GetValues().Single();
            Assert.Equal(MoneyType.MONEY_TYPE_GEMS, payment.moneyType);
            Assert.Equal(50, payment.moneyAmount);
            Assert.Equal(AppVersion.DeployVersion, payment.deployVersion);
            Assert.True(payment.isSentToFlurry && !payment.isSentToServer);
        }

        #endregion

        #region Rules

        [Fact]
        public void BonusRoll_DrawsWeightedItemsWithoutReplacement_RollsProb_AndNests()
        {
            EconomyHost.Start();
            // Bonus 50 gives each of its two weighted artikuls once, even though their weights are
            // 1 and 1000, so a draw doesn't repeat an item. The zero-prob money item never comes.
            // Bonus 51 nests in and adds its experience, and its link back to 50 is not followed
            // again.
            BonusStorageData.Get.Data[50] = new BonusData { id = 50, minAmount = 2, maxAmount = 2, items = new List<BonusItemData>
            {
                Item(BonusItemType.TYPE_ARTIKUL, 1, weight: 1), Item(BonusItemType.TYPE_ARTIKUL, 2, weight: 1000),
                Item(BonusItemType.TYPE_MONEY, 0, prob: 0), Item(BonusItemType.TYPE_BONUS, 51)
            } };
            BonusStorageData.Get.Data[51] = new BonusData { id = 51, items = new List<BonusItemData> { Item(BonusItemType.TYPE_EXP, 0), Item(BonusItemType.TYPE_BONUS, 50) } };

            var result = BonusController.Get.ProcessBonus(50);
            Assert.Equal(new Dictionary<int, int> { { 1, 1 }, { 2, 1 } }, result.artikuls);
            Assert.Empty(result.money);
            Assert.Equal(new[] { 51 }, result.bonuses);
            Assert.Equal(1, result.exp);
        }

        [Fact]
        public void FailedNeed_BlocksTheBonusOrTheItem()
        {
            // A bonus whose need fails (level 5 for a new user) yields no items. An item whose
            // need fails (holding creature 3) is dropped, while the rest of its bonus still
            // applies.
            NewUser();
            var tooHigh = new List<NeedData> { new NeedData { type = NeedTypes.LEVEL, levelMin = 5 } };
            var mon = Item(BonusItemType.TYPE_ARTIKUL, 4);
            mon.needs = new List<NeedData> { new NeedData { type = NeedTypes.ARTIKUL, artikulId = 3, count = 1 } };
            BonusStorageData.Get.Data[60] = new BonusData { id = 60, needs = tooHigh, items = new List<BonusItemData> { Item(BonusItemType.TYPE_EXP, 0) } };
            BonusStorageData.Get.Data[61] = new BonusData { id = 61, items = new List<BonusItemData> { mon, Item(BonusItemType.TYPE_EXP, 0) } };

            Assert.Empty(BonusController.Get.ProcessBonus(60).items);
            var result = BonusController.Get.ProcessBonus(61).Apply();
            Assert.Empty(result.artikuls);
            Assert.Equal(0, EconomyHost.Count(4));
            Assert.Equal(1, result.exp);
        }

        [Fact]
        public void ItemCount_IsClampedAtMaxCountAndZero()
        {
            NewUser();
            int real = 0;
            // The lure cap is 20. Adding 50 to the single start lure stores 20, and the event
            // reports the 19 actually added. Taking away 30 stops at zero.
            Action<UserArtikulController.EventData> onChanged = e => real = e.count;
            UserArtikulController.Subscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, onChanged);
            UserArtikulController.Get.AddUserArtikulByArtikulId(Lure, 50);
            UserArtikulController.Unsubscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, onChanged);
            Assert.Equal(20, EconomyHost.Count(Lure));
            Assert.Equal(19, real);
            UserArtikulController.Get.AddUserArtikulByArtikulId(Lure, -30);
            Assert.Equal(0, EconomyHost.Count(Lure));

            // A pick stack gains durability only for the picks that fit under the cap.
            UserArtikulController.Get.AddUserArtikulByArtikulId(Pick, 50);
            // The cap holds the picks at 10, and the last pick keeps its full durability of 10.
            Assert.Equal(10, UserPickController.Get.GetCommonPickCount);
            Assert.Equal(10, UserPickController.Get.GetCommonPickLastDurability);
        }

        [Fact]
        public void RemovedSlot_TakesItsSkillsAwayAndStaysRemovedOnTheNextStart()
        {
            var dir = NewUser();
            // Putting the cube in a slot grants the radar-scale skill, and removing it takes the
            // skill away. After a reload the slot is still gone, so the removal was saved.
            UserController.Get.ActivateArticulInSlot(Cube);
            Assert.NotNull(UserController.Get.GetUserSkill(SkillId.SKILL_RADAR_SCALE));
            UserController.Get.RemoveArtikulFromSlot(Cube);
            Assert.Null(UserController.Get.GetUserSkill(SkillId.SKILL_RADAR_SCALE));

            EconomyHost.Load(dir);
            UserController.Get.InitUserData();
            Assert.Null(UserController.Get.GetUserSlotDataByArtikulId(Cube));
            Assert.Null(UserController.Get.GetUserSkill(SkillId.SKILL_RADAR_SCALE));
        }

        [Fact]
        public void ExpiredLure_IsDroppedFromStorage()
        {
            var dir = NewUser();
            UserLureController.Get.UseLureAtGeoCoordinates(1, 2);
            var lure = UserLureController.Get.GetActiveLures().Single();
            // Moving the creation time back by one full lifetime makes the lure expired. Asking
            // for active lures drops it, and the reload shows the drop was saved.
            lure.cTime -= ArtikulController.Get.GetLureData().lifeTime;
            Assert.Empty(UserLureController.Get.GetActiveLures());

            EconomyHost.Load(dir);
            Assert.Empty(UserLureStorageData.Get.GetValues());
        }

        [Fact]
        public void EachPatch_IsAppliedOnce()
        {
            NewUser();
            // With the three twins taken away, applying patches again grants none. The record
            // still holds three entries, so no patch ran twice.
            UserArtikulController.Get.AddUserArtikulByArtikulId(AstralTwin, -3);
            UserPatchesController.Get.ApplyPatches();
            Assert.Equal(0, EconomyHost.Count(AstralTwin));
            Assert.Equal(3, UserPatchesStorageData.Get.GetValues().Count);
        }

        [Fact]
        public void Cups_MoveTheLeagueUpAndDown()
        {
            NewUser();
            int changes = 0;
            Action<UserController.EventData> onLeague = e => changes++;
            UserController.Subscribe(UserController.EventType.USER_LEAGUE_CHANGED, onLeague);
            // 150 cups reach league 2. 1000 is clamped to MaxCups, which is league 3. -1000 brings
            // the user back to league 1. Each of the three calls changes the league, so the event
            // fires three times.
            UserController.Get.SetUserCups(150);
            Assert.Equal(2, EconomyHost.User.user.league);
            UserController.Get.SetUserCups(1000);
            Assert.Equal(LeagueController.Get.MaxCups, EconomyHost.User.user.cups);
            Assert.Equal(3, EconomyHost.User.user.league);
            UserController.Get.SetUserCups(-1000);
            UserController.Unsubscribe(UserController.EventType.USER_LEAGUE_CHANGED, onLeague);
            Assert.Equal(1, EconomyHost.User.user.league);
            Assert.Equal(3, changes);
        }

        #endregion
    }
}
