// Tests of the map world and the player on it (issues 7 and 8): jobs H1-H7, I1-I5 and J1-J6 of
// ../shared/gaps/jobs.md, then their rules. The data set is loaded and a few tables are seeded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using engine.controllers;
using engine.controllers.movement;
using engine.events;
using engine.helpers;
using engine.input;
using engine.unity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// Typed MapScreen through ScreenParams, so the active screen reports MapScreen without loading
    /// the map scene. Its Release does nothing.
    /// </summary>
    [ScreenParams(BaseGameScreenType.MapScreen)]
    sealed class WorldMapScreen : BaseGameScreen { public override void Release() { } }

    /// <summary>
    /// A new user, the seeded tables, the map's screen and origin, the player at the device's place.
    /// </summary>
    static class WorldHost
    {
        /// <summary>
        /// Ids of the seeded rows. Mon to Mon + 3 are the four creatures, and each bonus id names
        /// one bonus row.
        /// </summary>
        public const int Mon = 9001, Trainer = 9101, Game = 9201, MonsBonus = 9301, TrainersBonus = 9302, GamesBonus = 9303, LureBonus = 9304, AdBonus = 9305;
        /// <summary>
        /// Written into the cube artikul's skills as the visible and interactive radii. Points at
        /// Interactive + 20 are out of reach.
        /// </summary>
        public const float Visible = 300f, Interactive = 40f;

        /// <summary>
        /// Set by Start. One test replaces it with a new instance.
        /// </summary>
        public static GameObject Player;

        public static string Resources
        {
            get
            {
                string root = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
                return Path.Combine(root, "003_engine", "Resources");
            }
        }

        /// <summary>
        /// Read from Player on every access, so they follow a replaced player.
        /// </summary>
        public static PlayerControlController Control { get { return Player.GetComponent<PlayerControlController>(); } }
        public static PlayerCameraController Camera { get { return Player.GetComponent<PlayerCameraController>(); } }

        /// <summary>
        /// The order matters: old objects quit first, then a new save folder per call, the economy,
        /// the host, a user with every tutorial step saved and the seeded tables before any screen.
        /// The device location is set before the player and ASMController, so the map's origin is
        /// that place. Start(false) leaves out ASMController for tests that place their own points.
        /// </summary>
        public static void Start(bool tiles = true)
        {
            UnityHost.Quit();
            string dir = Path.Combine(Path.GetTempPath(), "world-tests", Guid.NewGuid().ToString("N"));
            EconomyHost.Load(dir);
            UnityHost.Init(dir, Resources);
            // A fixed seed makes the spawn choices the same on every run.
            UnityEngine.Random.InitState(5);
            UserController.Get.InitUserData("Tester");
            // A player past the tutorial: the first map does not play it.
            foreach (TutorialController.StepId step in Enum.GetValues(typeof(TutorialController.StepId)))
                UserController.Get.SaveTutorialStep(step);
            Seed();
            ScreenController.Get.ShowScreen(new WorldMapScreen());
            UnityHost.SetLocation(55.75, 37.62);
            new GameObject("MonContainer").tag = "MonContainer";
            Player = (GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Player/PlayerOnMap"));
            // As the map screen does once the scene is in.
            MapPointSpawnController.Get.EnsureCreated();
            LureController.Get.EnsureCreated();
            // The map's origin and tiles; without them, no point but the test's own.
            if (tiles)
                new GameObject("MapWorld").AddComponent<ASMController>();
            // The last step: IN_MAP with everything in place, then two frames.
            AppStateController.Get.SetState(AppStateController.States.IN_MAP);
            UnityHost.Frames(2);
        }

        /// <summary>
        /// Every item is an artikul with an amount of exactly 1, a probability of 100 and no needs,
        /// so the bonus yields each listed id once. MonsBonus therefore gives four creatures, as
        /// the tile test expects.
        /// </summary>
        static BonusData Bonus(int id, params int[] artikulIds)
        {
            return new BonusData
            {
                id = id, needs = new List<NeedData>(),
                items = artikulIds.Select(a => new BonusItemData { type = BonusItemType.TYPE_ARTIKUL, artikulId = a, minAmount = 1, maxAmount = 1, prob = 100 }).ToList(),
            };
        }

        static void Seed()
        {
            // Four creatures, all on the Pixelmon1 prefab, with a map lifetime of 3000, long
            // enough to outlast the tests.
            PixelMonStorageData.Get.InitData(Enumerable.Range(Mon, 4).ToDictionary(id => id, id => new PixelMonData { id = id, prefabName = "Pixelmon1", title = "mon" + id, lifeTimeOnMap = 3000 }));
            TraineStorageData.Get.InitData(new Dictionary<int, TrainerData> { { Trainer, new TrainerData { id = Trainer, prefabName = "Trainer", title = "Coach", lifeTimeOnMap = 3000 } } });
            // The trainer is also an artikul of type TRAINER under the same id.
            ArtikulStorageData.Get.InitData(new Dictionary<int, ArtikulData> { { Trainer, new ArtikulData { id = Trainer, artikulType = ArtikulType.TRAINER, title = "Coach" } } });
            MiniGameStorageData.Get.InitData(new Dictionary<int, MiniGameData> { { Game, new MiniGameData { id = Game, mapPrefab = "Prefabs/Games/GoldBarPoint" } } });
            BonusStorageData.Get.InitData(new Dictionary<int, BonusData>
            {
                { MonsBonus, Bonus(MonsBonus, Mon, Mon + 1, Mon + 2, Mon + 3) },
                { TrainersBonus, Bonus(TrainersBonus, Trainer) },
                { GamesBonus, Bonus(GamesBonus, Game) },
                { LureBonus, Bonus(LureBonus, Mon, Mon + 1) },
                { AdBonus, Bonus(AdBonus, ArtikulController.Get.GetLureData().id) },
            });
            PlayerParamsSettingsStorageData.Get.Clear();
            // Each spawn setting, normal and small alike, points at the seeded bonuses, so counts
            // do not depend on which one a tile uses.
            PlayerParamsSettingsStorageData.Get.InitData(new Dictionary<int, SettingsData> { { 1, new SettingsData
            {
                SpawnMonsBonusID = MonsBonus, SpawnMonsSmallBonusID = MonsBonus, SpawnMonsTrashBonusID = MonsBonus, FirstSpawnMonsBonusID = MonsBonus,
                TrainerBonusID = TrainersBonus, TrainerSmallBonusID = TrainersBonus, SpawnGameBonusID = GamesBonus, SpawnGameSmallBonusID = GamesBonus,
                LureBonusForADS = AdBonus,
            } } });
            // Every trainer in the table, not just the seeded one, uses the Trainer prefab.
            foreach (TrainerData trainer in TraineStorageData.Get.GetValues())
                trainer.prefabName = "Trainer";
            // The lure row is changed in place: 3600 s of life, removal past 100 units, a cooldown
            // of exactly 10 s and at most 4 creatures.
            LureData lure = ArtikulController.Get.GetLureData();
            lure.prefabName = "Lure";
            lure.lureBonusId = LureBonus;
            lure.lifeTime = 3600;
            lure.lureRemoveDistance = 100;
            lure.minCoolDown = lure.maxCoolDown = 10;
            lure.maxMonAtLure = 4;
            // The cube artikul's skills are replaced by these four.
            ArtikulController.Get.GetArtikul(ArtikulController.Get.GetCubeData().id).skills = new Dictionary<SkillId, SkillData>
            {
                { SkillId.SKILL_MON_VISIBLE_RADIUS, new SkillData { floatValSum = Visible } },
                { SkillId.SKILL_MON_INTERACTIVE_RADIUS, new SkillData { floatValSum = Interactive } },
                { SkillId.SKILL_RADAR_SCALE, new SkillData { floatValSum = 4f } },
                { SkillId.SKILL_RADAR_RADIUS, new SkillData { floatValSum = 2.7f } },
            };
        }

        /// <summary>
        /// Lure points are left out, so a tile's counts hold only what the tile spawned.
        /// </summary>
        public static List<MapGamePoint> PointsIn(int i, int j)
        {
            return UnityHost.Objects.Select(o => o.GetComponent<MapGamePoint>())
                .Where(p => p != null && !(p is LurePoint) && p.SectionCoordX == i && p.SectionCoordZ == j).ToList();
        }

        public static void Seconds(float seconds)
        {
            // The frame count is truncated, so a fraction of a frame is dropped.
            UnityHost.Frames((int)(seconds / UnityHost.Step));
        }

        /// <summary>A finger put down and lifted at the screen place of the world position.</summary>
        public static void Tap(Vector3 world)
        {
            // The world position is turned into a screen position with the player's camera. Each
            // phase gets a frame of its own.
            Vector3 screen = Camera.PlayerCamera.WorldToScreenPoint(world);
            UnityHost.SetTouches(new Touch { fingerId = 1, position = screen, phase = TouchPhase.Began });
            UnityHost.Frame();
            UnityHost.SetTouches(new Touch { fingerId = 1, position = screen, phase = TouchPhase.Ended });
            UnityHost.Frame();
        }

        public static void Touch(Vector2 screen, TouchPhase phase, int finger = 1)
        {
            // One touch per frame, replacing whatever touches were set before.
            UnityHost.SetTouches(new Touch { fingerId = finger, position = screen, phase = phase });
            UnityHost.Frame();
        }

        /// <summary>A widget as large as any screen under the UI root, carrying T, live once set up.</summary>
        public static T Widget<T>(Action<T> setUp = null) where T : MonoBehaviour
        {
            // Created inactive, so the components are added and setUp runs before they are
            // enabled. The 100000 size covers any screen, and 0.2 s lets the widget settle before
            // it is returned.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.transform.SetParent(ScreenController.Get.UiRoot.transform, false);
            UIWidget widget = go.AddComponent<UIWidget>();
            widget.width = widget.height = 100000;
            T component = go.AddComponent<T>();
            if (setUp != null) setUp(component);
            go.SetActive(true);
            Seconds(0.2f);
            return component;
        }

        public static float Axis(KeyInput key) { return VirtualInputController.GetAxis(key); }
    }

    [Collection("Unity")]
    public class WorldTests : IDisposable
    {
        /// <summary>Every object goes with its subscriptions, and the app leaves the map.</summary>
        public void Dispose()
        {
            // Quit comes first, then APP_INIT, so the next Start's IN_MAP is a real change of
            // state.
            UnityHost.Quit();
            AppStateController.Get.SetState(AppStateController.States.APP_INIT);
        }

        [Fact]
        public void TilesAroundThePlayerFillFromTheBonusTablesAndFarPointsAreHidden()
        {
            WorldHost.Start();
            // Seven seconds let the tiles around the player fill.
            WorldHost.Seconds(7);

            List<MapGamePoint> tile = WorldHost.PointsIn(1, 1);
            // Tile 1_1 holds what the seeded bonuses give: four creatures, one trainer, one game
            // and five ad cubes.
            Assert.Equal(4, tile.OfType<PixelMonPoint>().Count());
            Assert.Single(tile.OfType<TrainerPoint>());
            Assert.Single(tile.OfType<GamePoint>());
            Assert.Equal(5, tile.OfType<ADSPoint>().Count());
            Assert.Same(WorldHost.Player.transform, MapUnitsController.Get.MyPlayer);
            Assert.Contains(WorldHost.Player.transform, MapUnitsController.Get.ListMyCommandPlayers);
            // The player and the tile's creatures are registered with MapUnitsController.
            Assert.All(tile.OfType<PixelMonPoint>(), p => Assert.Contains(p.transform, MapUnitsController.Get.ListPixelmon));

            MapGamePoint far = tile[0];
            far.transform.position = new Vector3(1000f, 0f, 1000f);
            // Distances are checked every checkDistanceUpdateCount frames, so one frame more is
            // sure to include a check.
            UnityHost.Frames(MapPointSpawnController.checkDistanceUpdateCount + 1);
            Assert.False(far.meshContainer.activeSelf);
            // In tile 0_1, a point's mesh is shown exactly when it is nearer than skyRadius.
            Assert.All(WorldHost.PointsIn(0, 1), p => Assert.Equal(p.DistanceToPers < MapPointSpawnController.skyRadius, p.meshContainer.activeSelf));
        }

        [Fact]
        public void ATileRefillsItsCreaturesAt75PercentAndItsAdsAt50()
        {
            WorldHost.Start();
            WorldHost.Seconds(7);
            Func<int> mons = () => WorldHost.PointsIn(1, 1).OfType<PixelMonPoint>().Count();
            Func<int> ads = () => WorldHost.PointsIn(1, 1).OfType<ADSPoint>().Count();

            // 3 creatures of 4 left: at 75 %, the tile fills up again.
            WorldHost.PointsIn(1, 1).OfType<PixelMonPoint>().First().DestroyMapGamePoint();
            // Two seconds are enough for the refill.
            WorldHost.Seconds(2);
            Assert.Equal(4, mons());

            // 3 ad cubes of 5 left: above 50 %, nothing; 2 left: full again.
            List<ADSPoint> cubes = WorldHost.PointsIn(1, 1).OfType<ADSPoint>().ToList();
            cubes[0].DestroyMapGamePoint();
            cubes[1].DestroyMapGamePoint();
            WorldHost.Seconds(2);
            Assert.Equal(3, ads());
            cubes[2].DestroyMapGamePoint();
            // The third loss takes the tile to 2 of 5, at or below half, so it refills to 5.
            WorldHost.Seconds(4);
            Assert.Equal(5, ads());
        }

        [Fact]
        public void AHiddenCreatureIsLeftOutOfATileAndOfItsTarget()
        {
            // Set before Start, so no tile spawns the hidden creature.
            CustomContentController.Get.hideMons = new List<int> { WorldHost.Mon };
            try
            {
                WorldHost.Start();
                WorldHost.Seconds(7);
                Func<int> mons = () => WorldHost.PointsIn(1, 1).OfType<PixelMonPoint>().Count();

                // The bonus's three others; one gone (2 of 3, below 75 %), the tile fills to 3 again.
                Assert.Equal(3, mons());
                WorldHost.PointsIn(1, 1).OfType<PixelMonPoint>().First().DestroyMapGamePoint();
                WorldHost.Seconds(4);
                // Losing one leaves 2 of 3, and the refill returns to 3 without the hidden
                // creature.
                Assert.Equal(3, mons());
            }
            finally
            {
                CustomContentController.Get.hideMons = new List<int>();
            }
        }

        [Fact]
        public void TheFirstGroundTileLiesUnderThePlayer()
        {
            WorldHost.Start(false);
            // The player away from the map's origin when the ground starts.
            WorldHost.Player.transform.position = new Vector3(500, 0, 250);
            Object.Instantiate(UnityEngine.Resources.Load("MapWorld"));
            UnityHost.Frame();

            // The ground's tiles are 250 wide: the first is centred under the player, just below it.
            GameObject tile = UnityHost.Objects.Single(o => o.name == "quad(Clone)" && o.activeSelf);
            // The single active ground tile sits at the player's x and z, one unit down.
            Assert.Equal(new Vector3(500, -1, 250), tile.transform.position);
        }

        [Fact]
        public void AFullTileRefusesAPointWithAWarning()
        {
            WorldHost.Start(false);
            var grid = new MapGridRegistrator();
            // The 100-unit tile is split into 20-unit cells, 25 in all.
            grid.Init(100f);
            var point = new GameObject("Point").AddComponent<ADSPoint>();

            // A tile of 100 holds 5 x 5 cells of 20.
            for (int i = 0; i < 25; i++)
                Assert.True(grid.Add(point, "3_3", Vector3.zero));
            // The 26th point for tile 3_3 is refused, while tile 3_4 keeps its own count.
            Assert.False(grid.Add(point, "3_3", Vector3.zero));
            Assert.True(grid.Add(point, "3_4", Vector3.zero));
            // The refusal also shows a message window with this title.
            Assert.Equal("AHTUNG!!!", ((MessageWindowParams)MessageWindow.Get.ShowParams).title);
        }

        [Fact]
        public void PointsPutAtOneSpotTakeDistinctFineCellsAroundIt()
        {
            WorldHost.Start(false);
            // The centre of a fine cell (15 wide) of tile 0_0, off the player's.
            Vector3 spot = new Vector3(60, 0, 45);
            var points = new List<Transform>();
            for (int i = 0; i < 9; i++)
            {
                var point = ((GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Ads/AdvertCube"), spot, Quaternion.identity)).GetComponent<ADSPoint>();
                // All nine go through the spawn controller's grid at the same spot.
                MapPointSpawnController.Get.AddToMapGrid(point);
                points.Add(point.transform);
            }

            // The first keeps the spot, the eight others take the eight cells around it (a diagonal is 21.2 away).
            Assert.Equal(9, points.Select(p => Tuple.Create((int)Math.Round(p.position.x / 15), (int)Math.Round(p.position.z / 15))).Distinct().Count());
            // The farthest neighbour is a diagonal, 15 × √2 ≈ 21.2 away.
            Assert.All(points, p => Assert.True(Vector3.Distance(p.position, spot) < 22f));
        }

        [Fact]
        public void ALureSpawnsCreaturesOnItsCooldownAndGoesWhenThePlayerWalksAway()
        {
            WorldHost.Start();
            WorldHost.Seconds(7);
            int lureId = ArtikulController.Get.GetLureData().id;
            // Adds 1 minus the current count, so the user ends with exactly one lure. A count of
            // 3, for example, adds -2.
            UserArtikulController.Get.AddUserArtikulByArtikulId(lureId, 1 - UserArtikulController.Get.GetUserArtikulCount(lureId));
            // The snapshot lets lureMons count only creatures spawned later in tile 0_0.
            var before = new HashSet<PixelMonPoint>(UnityHost.Objects.Select(o => o.GetComponent<PixelMonPoint>()).Where(p => p != null));
            Func<int> lureMons = () => UnityHost.Objects.Select(o => o.GetComponent<PixelMonPoint>())
                .Count(p => p != null && !before.Contains(p) && p.SectionCoordX == 0 && p.SectionCoordZ == 0);

            // Placing the lure uses up the lure item, and the lure lands 15 units from the player.
            LureController.Get.InitLureNearPlayer();
            UnityHost.Frame();
            LurePoint lure = UnityHost.Objects.Select(o => o.GetComponent<LurePoint>()).Single(p => p != null);
            Assert.Equal(0, UserArtikulController.Get.GetUserArtikulCount(lureId));
            Assert.Equal(15f, Vector3.Distance(lure.transform.position, WorldHost.Player.transform.position), 0);

            // The lure bonus's two creatures after 5 s, two more after the 10 s cooldown, then no more (4 at most).
            WorldHost.Seconds(5.5f);
            Assert.Equal(2, lureMons());
            WorldHost.Seconds(9);
            // At 14.5 s the second spawn, due at 15 s, has not come. At 26.5 s it has, and the cap
            // of 4 stops any more.
            Assert.Equal(2, lureMons());
            WorldHost.Seconds(12);
            Assert.Equal(4, lureMons());

            // Beyond the remove distance (100), by the joystick's axis: the lure and its creatures go.
            VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)KeyInput.Vertical)).Update(-1f);
            WorldHost.Seconds(10);
            VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)KeyInput.Vertical)).Update(0f);
            WorldHost.Seconds(1);
            // Compared with Unity's ==, which is true for a destroyed object.
            Assert.True(lure == null);
            Assert.Equal(0, lureMons());
            Assert.Empty(UserLureController.Get.GetActiveLures());
        }

        [Fact]
        public void ALureKeepsOneSpawnChainAndSpawnsIntoItsFreeSlotsOnly()
        {
            WorldHost.Start();
            WorldHost.Seconds(7);
            // As many creatures at most as the lure has slots.
            ArtikulController.Get.GetLureData().maxMonAtLure = 8;
            int lureId = ArtikulController.Get.GetLureData().id;
            // One lure is added to what the user already has.
            UserArtikulController.Get.AddUserArtikulByArtikulId(lureId, 1);
            var before = new HashSet<PixelMonPoint>(UnityHost.Objects.Select(o => o.GetComponent<PixelMonPoint>()).Where(p => p != null));
            // Unlike the previous test, creatures are counted anywhere, not only in tile 0_0.
            Func<List<PixelMonPoint>> lureMons = () => UnityHost.Objects.Select(o => o.GetComponent<PixelMonPoint>())
                .Where(p => p != null && !before.Contains(p)).ToList();
            LureController.Get.InitLureNearPlayer();

            // One of the first two caught while the next spawn is waiting: that spawn alone comes, at 15 s.
            WorldHost.Seconds(5.5f);
            Assert.Equal(2, lureMons().Count);
            lureMons()[0].DestroyMapGamePoint();
            WorldHost.Seconds(11.5f);
            // At 17 s the spawn due at 15 s adds the bonus's two to the one left, making 3.
            Assert.Equal(3, lureMons().Count);

            // 5, then 7 of the 8 slots; the bonus's two at 45 s fill the last slot only.
            WorldHost.Seconds(29);
            // At 46 s the spawns at 25 and 35 s make 5 and 7. The one at 45 s can only fill the
            // eighth slot.
            Assert.Equal(8, lureMons().Count);
        }

        [Fact]
        public void ALureRestoredWithTheMapGoesWhenWhatIsLeftOfItsLifetimeEnds()
        {
            WorldHost.Start(false);
            LureData data = ArtikulController.Get.GetLureData();
            // A lure placed at the player's place its lifetime less 4 s ago; the map starts anew.
            UserLureData placed = UserLureStorageData.Get.NewObject();
            placed.artikulId = data.id;
            // With a lifeTime of 3600, the lure was placed 3596 s ago, leaving 4 s.
            placed.cTime = Utility.Time - data.lifeTime + 4;
            placed.latitude = 55.75;
            placed.longitude = 37.62;
            UserLureStorageData.Get.SaveObject(placed);
            // ASMController is made after the lure is saved, so it restores the lure at start.
            new GameObject("MapWorld").AddComponent<ASMController>();

            WorldHost.Seconds(2);
            LurePoint lure = UnityHost.Objects.Select(o => o.GetComponent<LurePoint>()).Single(p => p != null);
            // Five seconds in all, past the 4 s left, so the lure is gone.
            WorldHost.Seconds(3);
            Assert.True(lure == null);
        }

        [Fact]
        public void ATappedGoldBarOpensItsScreenAndATooFarOneTheMessage()
        {
            WorldHost.Start(false);
            // Placed 20 units away, inside the interactive radius of 40.
            var game = ((GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Games/GoldBarPoint"), new Vector3(0, 0, 20), Quaternion.identity)).GetComponent<GamePoint>();
            game.SetGameData(0, 0, ArtikulController.Get.GetGameDataByArtikulId(WorldHost.Game));
            // One second lets the point register before the tap.
            WorldHost.Seconds(1);

            WorldHost.Tap(game.transform.position);
            // A tap within reach opens the gold bar's screen.
            Assert.Same(GameGoldBarScreen.Get, ScreenController.Get.ActiveScreen);

            ScreenController.Get.ShowScreen(new WorldMapScreen());
            // Moved back to the map screen and to 60 units away, 20 beyond reach.
            game.transform.position = new Vector3(0, 0, WorldHost.Interactive + 20);
            WorldHost.Seconds(1);
            WorldHost.Tap(game.transform.position);
            Assert.Equal(LocalizationManager.GetTranslate("gold_bar_to_far_away.info"), ((MessageWindowParams)MessageWindow.Get.ShowParams).text);
            // The far tap shows the message and keeps the map screen.
            Assert.Equal(BaseGameScreenType.MapScreen, ScreenController.Get.ActiveScreen.ScreenType);

            // The message closed, a creature within reach: the catch.
            MessageWindow.Get.Hide();
            // At (10, 0, 10), about 14 units away, the creature is within reach.
            var mon = ((GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/PixelMons/Pixelmon1"), new Vector3(10, 0, 10), Quaternion.identity)).GetComponent<PixelMonPoint>();
            mon.SetPixelMonData(0, 0, ArtikulController.Get.GetPixelMonDataByArtikulId(WorldHost.Mon), false);
            WorldHost.Seconds(1);
            WorldHost.Tap(mon.transform.position);
            Assert.Same(CatchScreen.Get, ScreenController.Get.ActiveScreen);
        }

        [Fact]
        public void ATappedAdCubeRunsTheAdAndGrantsItsReward()
        {
            WorldHost.Start(false);
            IntegrationsManager.Get.Init();
            // The HUD is loaded, as it would be on the map.
            ScreenController.Get.LoadUI("UIMap", true);
            int lureId = ArtikulController.Get.GetLureData().id;
            int lures = UserArtikulController.Get.GetUserArtikulCount(lureId);
            var cube = ((GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Ads/AdvertCube"), new Vector3(0, 0, 15), Quaternion.identity)).GetComponent<ADSPoint>();
            // An ad cube placed 15 units away, in tile 0_0.
            cube.SetADS(0, 0);
            WorldHost.Seconds(1);

            WorldHost.Tap(cube.transform.position);
            MainUpdate.GlobalDispatch(); // the ad network closes the ad a frame on (InitController's MainUpdate)
            UnityHost.Frame();

            Assert.True(cube == null);
            // The cube is gone, and the ad bonus added one lure.
            Assert.Equal(lures + 1, UserArtikulController.Get.GetUserArtikulCount(lureId));
        }

        [Fact]
        public void ATappedTrainerOpensAPortalWhoseRivalTurnsTheCameraThenOpensTheFightWindow()
        {
            WorldHost.Start(false);
            // The trainer stands 20 units away, within reach.
            var trainer = ((GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Trainers/Trainer"), new Vector3(0, 0, 20), Quaternion.identity)).GetComponent<TrainerPoint>();
            trainer.SetTrainerData(0, 0, TraineStorageData.Get.GetObjectByKey(WorldHost.Trainer));
            WorldHost.Seconds(1);
            WorldHost.Tap(trainer.transform.position);
            WorldHost.Seconds(2);
            // Two seconds after the tap the camera faces the rival, and player input is blocked.
            Assert.Equal(PlayerCameraController.State.ENEMY, WorldHost.Camera.state);
            Assert.True(WorldHost.Control.SharedData.isInputBlockProcess);

            WorldHost.Seconds(4);
            FightWindow window = UnityHost.Objects.Select(o => o.GetComponent<FightWindow>()).Single(w => w != null);
            // Four seconds later the fight window is up with a 12-character nick and the trainer's
            // title. The rival is gone and the camera is back to normal.
            Assert.Equal(12, window.nickLabel.text.Length);
            Assert.Equal("Coach", window.titleLabel.text);
            Assert.Null(MapUnitsController.Get.EnemyPlayer);
            Assert.Equal(PlayerCameraController.State.COMMON, WorldHost.Camera.state);
        }

        [Fact]
        public void ASecondPlayerOrRivalGoingLeavesTheStoredOnesInTheRegistry()
        {
            WorldHost.Start(false);
            var rival = (GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Enemies/Trainer"));
            var secondRival = (GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Enemies/Trainer"));
            var secondPlayer = (GameObject)Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Player/PlayerOnMap"));
            // One frame lets all of them register.
            UnityHost.Frame();

            // Only the first of each is stored; the others go without taking it along.
            Object.Destroy(secondRival);
            Object.Destroy(secondPlayer);
            UnityHost.Frame();
            // The first rival and the first player stay registered after the others are destroyed.
            Assert.Same(rival.transform, MapUnitsController.Get.EnemyPlayer);
            Assert.Same(WorldHost.Player.transform, MapUnitsController.Get.MyPlayer);
        }

        [Fact]
        public void ANewDevicePositionWalksThePlayerThroughTheFilter()
        {
            WorldHost.Start();
            // The player starts at the map's origin.
            Assert.True(WorldHost.Player.transform.position.magnitude < 0.01f);
            double north = 55.75 + 50 * GPSKalmanFilter.METER_TO_DEG;

            UnityHost.SetLocation(north, 37.62);
            WorldHost.Seconds(3);
            float first = WorldHost.Player.transform.position.z;
            // One fix 50 m north moves the player only part of the way in 3 s.
            Assert.InRange(first, 1f, 49f);
            for (int i = 0; i < 20; i++)
            {
                UnityHost.SetLocation(north, 37.62);
                WorldHost.Seconds(0.5f);
            }
            // Twenty more fixes at the same place, 0.5 s apart, bring the player to about 50. X
            // stays at 0 because the longitude never changes.
            Assert.InRange(WorldHost.Player.transform.position.z, 48f, 52f);
            Assert.Equal(0f, WorldHost.Player.transform.position.x, 1);
        }

        [Fact]
        public void TheFilterTakesTheFirstFixAndMovesPartWayToTheNextTheMoreTheSurerItIs()
        {
            double tenMeters = 10 * GPSKalmanFilter.METER_TO_DEG;
            var rough = new GPSKalmanFilter();
            var sure = new GPSKalmanFilter();
            rough.Process(55.0, 37.0, 5);
            sure.Process(55.0, 37.0, 5);
            // The first fix is taken as it is, to nine digits.
            Assert.Equal(55.0, rough.Latitude, 9);

            rough.Process(55.0 + tenMeters, 37.0, 5);
            sure.Process(55.0 + tenMeters, 37.0, 1);
            Assert.InRange(rough.Latitude, 55.0 + tenMeters * 0.01, 55.0 + tenMeters * 0.99);
            // The second fix is 10 m north. Each filter moves only part of the way, and the one
            // given 1 rather than 5 moves further.
            Assert.True(sure.Latitude > rough.Latitude);
            Assert.Equal(37.0, rough.Longitude, 9);
        }

        [Fact]
        public void TheJoystickShowsAfterAHoldMovesThePlayerAndHidesAfterTwoSeconds()
        {
            WorldHost.Start(false);
            var stick = new GameObject("uiJoystick");
            var look = new GameObject("look");
            UIWidget widget = look.AddComponent<UIWidget>();
            look.AddComponent<TweenAlpha>().from = 0f;
            // The joystick parts are wired in setUp while the widget is still inactive: the faded
            // look, the stick with its thumb and content, a radius of 0.1, virtual Horizontal and
            // Vertical axes and a touch area.
            UIJoystickController controller = WorldHost.Widget<UIJoystickController>(c =>
            {
                look.transform.SetParent(c.transform, false);
                c.gameObject.AddComponent<UIPlayTween>().tweenTarget = look;
                stick.transform.SetParent(c.transform, false);
                c.uiJoystick = stick.AddComponent<UIJoystick>();
                c.uiJoystick.objThumb = new GameObject("thumb");
                c.uiJoystick.objContent = new GameObject("content");
                c.uiJoystick.radius = 0.1f;
                c.uiJoystick.useVirtualAxis = true;
                c.uiJoystick.keyJoystickAxisX = KeyInput.Horizontal;
                c.uiJoystick.keyJoystickAxisY = KeyInput.Vertical;
                c.uiJoystick.touchArea = c.gameObject.AddComponent<UITouchArea>();
            });
            Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);

            // A quick tap: hidden at the press, not shown.
            WorldHost.Touch(center, TouchPhase.Began);
            Assert.False(stick.activeSelf);
            WorldHost.Touch(center, TouchPhase.Ended);
            WorldHost.Seconds(0.3f);
            Assert.False(stick.activeSelf);

            // A hold: shown after 0.1 s; pushed right, the player walks right.
            WorldHost.Touch(center, TouchPhase.Began);
            WorldHost.Seconds(0.2f);
            Assert.True(stick.activeSelf);
            WorldHost.Touch(center + new Vector2(300, 0), TouchPhase.Moved);
            WorldHost.Seconds(1);
            // Pushed 300 px right, the control reads a full 1, and in one second the player walks
            // 5 to 15 units right.
            Assert.Equal(1f, controller.uiJoystick.Control.x, 2);
            Assert.InRange(WorldHost.Player.transform.position.x, 5f, 15f);
            WorldHost.Touch(center + new Vector2(300, 0), TouchPhase.Ended);
            UnityHost.Frame();
            // When the finger lifts, the Horizontal axis returns to 0.
            Assert.Equal(0f, WorldHost.Axis(KeyInput.Horizontal));

            // Enabled anew: faded in, then out after 2 s.
            controller.gameObject.SetActive(false);
            controller.gameObject.SetActive(true);
            WorldHost.Seconds(1.5f);
            // Re-enabled, the look is fully faded in at 1.5 s and faded out 2 s later.
            Assert.Equal(1f, widget.alpha, 2);
            WorldHost.Seconds(2f);
            Assert.Equal(0f, widget.alpha, 2);
        }

        [Fact]
        public void ASecondTapWithinAQuarterSecondStartsTheChainDrag()
        {
            WorldHost.Start(false);
            // The chain drag writes to DeltaRotateY.
            UITouchAreaChainTouch chain = WorldHost.Widget<UITouchAreaChainTouch>(c => c.keyDeltaHorizontalAxis = KeyInput.DeltaRotateY);
            Vector2 at = new Vector2(100, 100);

            // Taps 0.3 s apart: no chain.
            WorldHost.Touch(at, TouchPhase.Began);
            WorldHost.Touch(at, TouchPhase.Ended);
            WorldHost.Seconds(0.3f);
            WorldHost.Touch(at, TouchPhase.Began, 2);
            WorldHost.Touch(at + new Vector2(50, 0), TouchPhase.Moved, 2);
            WorldHost.Touch(at + new Vector2(100, 0), TouchPhase.Moved, 2);
            // The second finger came 0.3 s after the first tap, over 0.25 s, so the drag moves
            // nothing.
            Assert.Equal(0f, WorldHost.Axis(KeyInput.DeltaRotateY));
            WorldHost.Touch(at, TouchPhase.Ended, 2);
            WorldHost.Seconds(0.5f);

            // Within 0.25 s: the second finger drags the axis.
            WorldHost.Touch(at, TouchPhase.Began, 3);
            WorldHost.Touch(at, TouchPhase.Ended, 3);
            WorldHost.Touch(at, TouchPhase.Began, 4);
            WorldHost.Touch(at + new Vector2(50, 0), TouchPhase.Moved, 4);
            WorldHost.Touch(at + new Vector2(100, 0), TouchPhase.Moved, 4);
            // The axis holds the last move, 50 px, as a share of the screen width. On a 1000 px
            // screen that would be 0.05.
            Assert.Equal(50f / Screen.width, WorldHost.Axis(KeyInput.DeltaRotateY), 3);
        }

        [Fact]
        public void ADoubleTapAlignsTheCameraBehindThePlayerOrNorthThenBackToCommon()
        {
            WorldHost.Start(false);
            WorldHost.Widget<UITouchAreaChainTouchAuto>();
            PlayerCameraController camera = WorldHost.Camera;
            // The double tap lands on the player's screen position.
            Vector2 player = camera.PlayerCamera.WorldToScreenPoint(WorldHost.Player.transform.position);

            WorldHost.Touch(player, TouchPhase.Began);
            WorldHost.Touch(player, TouchPhase.Ended);
            WorldHost.Touch(player, TouchPhase.Began, 2);
            // The second finger's press starts the align behind the player. Three seconds later
            // the camera is back to normal at its nearest zoom.
            Assert.Equal(PlayerCameraController.State.ALIGN_ON_ASS_PLAYER, camera.state);
            WorldHost.Touch(player, TouchPhase.Ended, 2);
            WorldHost.Seconds(3);
            Assert.Equal(PlayerCameraController.State.COMMON, camera.state);
            Assert.Equal(camera.ZoomMinDistance, camera.CurretnOffsetPositionDistance, 0);

            // Without the compass, the player walked left (facing 270), the camera already at its
            // nearest: the camera turns behind the player the short way, through 0, and the align
            // ends with the turn.
            WorldHost.Control.autoRotate = false;
            VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)KeyInput.Horizontal)).Update(-1f);
            UnityHost.Frame();
            VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)KeyInput.Horizontal)).Update(0f);
            player = camera.PlayerCamera.WorldToScreenPoint(WorldHost.Player.transform.position);
            WorldHost.Touch(player, TouchPhase.Began);
            WorldHost.Touch(player, TouchPhase.Ended);
            WorldHost.Touch(player, TouchPhase.Began, 2);
            WorldHost.Touch(player, TouchPhase.Ended, 2);
            // The loop runs for up to 90 frames. DeltaAngle from 0 stays within -90.5 to 0.5, so
            // the yaw only moves from 0 toward 270, seen as -90, and never goes the long way
            // round.
            for (int i = 0; i < 90 && camera.state != PlayerCameraController.State.COMMON; i++)
            {
                Assert.InRange(Mathf.DeltaAngle(0f, camera.CurrentCompassRotation), -90.5f, 0.5f);
                UnityHost.Frame();
            }
            Assert.Equal(PlayerCameraController.State.COMMON, camera.state);
            // The align ends within 1° of the player's facing of 270.
            Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(camera.CurrentCompassRotation, 270f)), 0f, 1f);

            WorldHost.Touch(Vector2.zero + Vector2.one, TouchPhase.Began);
            WorldHost.Touch(Vector2.one, TouchPhase.Ended);
            WorldHost.Touch(Vector2.one, TouchPhase.Began, 2);
            // A double tap away from the player, at (1, 1), aligns on north instead.
            Assert.Equal(PlayerCameraController.State.ALIGN_ON_NORTH, camera.state);
        }

        [Fact]
        public void ADragTurnsThePinchZoomsAndTheCompassButtonTurnsTheCameraBack()
        {
            WorldHost.Start();
            UnityHost.SetHeading(90f);
            WorldHost.Seconds(3);
            PlayerCameraController camera = WorldHost.Camera;
            // With a heading of 90 and auto rotation on, the camera follows the compass to 90.
            Assert.Equal(90f, camera.CurrentCompassRotation, 0);

            WorldHost.Widget<UITouchArea>(a =>
            {
                a.useVirtualAxis = true;
                a.keyDeltaHorizontalAxis = KeyInput.DeltaRotateX;
                a.keyDeltaPinchAxis = KeyInput.DeltaZoomCamera;
            });
            Vector2 at = new Vector2(100, 100);
            WorldHost.Touch(at, TouchPhase.Began);
            WorldHost.Touch(at + new Vector2(Screen.width / 4f, 0), TouchPhase.Moved);
            WorldHost.Touch(at + new Vector2(Screen.width / 4f, 0), TouchPhase.Ended);
            Assert.False(WorldHost.Control.autoRotate);
            // A drag of a quarter of the screen width turns auto rotation off and adds a quarter
            // of DegreesPerScreen to the yaw.
            Assert.Equal(90f + CameraInputProcess.DegreesPerScreen / 4f, camera.CurrentCompassRotation, 0);

            float distance = camera.CurretnOffsetPositionDistance;
            UnityHost.SetTouches(new Touch { fingerId = 1, position = at, phase = TouchPhase.Began }, new Touch { fingerId = 2, position = at + new Vector2(100, 0), phase = TouchPhase.Began });
            UnityHost.Frame();
            UnityHost.SetTouches(new Touch { fingerId = 1, position = at, phase = TouchPhase.Moved },
                new Touch { fingerId = 2, position = at + new Vector2(150, 0), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved });
            UnityHost.Frame();
            // The second finger moves 50 px away from the first, which takes 50 × ZoomSensetivity
            // off the camera's distance.
            Assert.Equal(distance - 50f * camera.ZoomSensetivity, camera.CurretnOffsetPositionDistance, 2);
            UnityHost.SetTouches();

            // UIMap.OnCompassClick
            WorldHost.Control.autoRotate = true;
            WorldHost.Seconds(3);
            // With auto rotation back on, the camera returns to the heading of 90.
            Assert.Equal(90f, camera.CurrentCompassRotation, 0);

            // The compass across north: the camera follows the short way, through 0.
            UnityHost.SetHeading(350f);
            WorldHost.Seconds(3);
            UnityHost.SetHeading(10f);
            for (int i = 0; i < 30; i++)
            {
                UnityHost.Frame();
                // Over 30 frames the yaw stays within ±10.5° of north while the heading goes from
                // 350 to 10, and it ends at 10.
                Assert.InRange(Mathf.DeltaAngle(0f, camera.CurrentCompassRotation), -10.5f, 10.5f);
            }
            Assert.Equal(10f, Mathf.DeltaAngle(0f, camera.CurrentCompassRotation), 0);
        }

        [Fact]
        public void ACameraAssignedOnThePlayerPrefabIsTheOneADragTurns()
        {
            WorldHost.Start(false);
            // The player again, from a prefab whose camera is assigned as in the inspector.
            Object.Destroy(WorldHost.Player);
            UnityHost.Frame();
            GameObject prefab = UnityEngine.Resources.Load<GameObject>("Prefabs/Player/PlayerOnMap");
            // The loaded prefab's CameraTransform is set to its PlayerCamera child before the new
            // player is made from it.
            prefab.GetComponent<PlayerCameraController>().CameraTransform = prefab.transform.Find("PlayerCamera");
            WorldHost.Player = Object.Instantiate(prefab);
            UnityHost.Frame();
            PlayerCameraController camera = WorldHost.Camera;
            float yaw = camera.CurrentCompassRotation;

            WorldHost.Widget<UITouchArea>(a =>
            {
                a.useVirtualAxis = true;
                a.keyDeltaHorizontalAxis = KeyInput.DeltaRotateX;
            });
            Vector2 at = new Vector2(100, 100);
            WorldHost.Touch(at, TouchPhase.Began);
            WorldHost.Touch(at + new Vector2(Screen.width / 4f, 0), TouchPhase.Moved);
            WorldHost.Touch(at + new Vector2(Screen.width / 4f, 0), TouchPhase.Ended);
            // The drag turns that camera by a quarter of DegreesPerScreen.
            Assert.Equal(yaw + CameraInputProcess.DegreesPerScreen / 4f, camera.CurrentCompassRotation, 0);
        }

        [Fact]
        public void TheAstralTwinLeavesTheBodyToTheGpsAndBringsThePlayerBackWhenItEnds()
        {
            WorldHost.Start();
            int twin = ArtikulController.Get.GetAstralTwinConsumableData().id;
            UserArtikulController.Get.AddUserArtikulByArtikulId(twin, 1);
            // The count is read after adding, so the assert below checks that exactly one was
            // used.
            int count = UserArtikulController.Get.GetUserArtikulCount(twin);
            bool removed = false;
            Action<AstralTwinController.EventData> onRemove = d => removed = true;
            AstralTwinController.Subscribe(AstralTwinController.EventType.REMOVE_ASTRAL_TWIN, onRemove);
            try
            {
                AstralTwinController.Get.StartAstralTwin();
                Assert.Equal(count - 1, UserArtikulController.Get.GetUserArtikulCount(twin));
                // Starting the twin uses one item and registers its process with the player's
                // control.
                Assert.True(WorldHost.Control.IsRegisterProcessByType(typeof(AtsralDoubleConsumableProcess)));
                Transform body = WorldHost.Player.GetComponent<PlayerContentController>().AtsralDouble;

                VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)KeyInput.Horizontal)).Update(1f);
                WorldHost.Seconds(2);
                VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)KeyInput.Horizontal)).Update(0f);
                // Walking right for 2 s moves the player 15 to 25 units, while the body stays at
                // the origin.
                Assert.InRange(WorldHost.Player.transform.position.x, 15f, 25f);
                Assert.True(body.position.magnitude < 0.01f);

                WorldHost.Seconds(AtsralDoubleConsumableProcess.LifeTime);
                Assert.True(removed);
                Assert.False(body.gameObject.activeSelf);
                Assert.Equal(0f, WorldHost.Player.transform.position.x, 1);
                // After LifeTime seconds the remove event fires, the body hides, the player is
                // back at x 0 and the process is gone.
                Assert.False(WorldHost.Control.IsRegisterProcessByType(typeof(AtsralDoubleConsumableProcess)));
            }
            finally
            {
                AstralTwinController.Unsubscribe(AstralTwinController.EventType.REMOVE_ASTRAL_TWIN, onRemove);
            }
        }

        [Fact]
        public void ThePlayersNetworkFaceCountsJoinsAndRunsItsRpcs()
        {
            WorldHost.Start(false);
            var photon = WorldHost.Player.GetComponent<PlayerPhotonController>();
            int npc = 0, joined = 0;
            photon.OnInitNPCData += id => npc = id;
            Action<PlayerStateController.EventData> onJoin = d => joined++;
            WorldHost.Player.GetComponent<PlayerStateController>().Subscribe(PlayerStateController.PlayerEvents.NewPhotonPlayerConnected, onJoin);
            PhotonNetwork.ConnectUsingSettings("world");
            PhotonNetwork.CreateRoom("world");
            try
            {
                photon.InitNPCData(7);
                // Two connections are sent straight to the player object.
                WorldHost.Player.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer(false, 2));
                WorldHost.Player.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer(false, 3));

                Assert.Equal(7, npc);
                Assert.Equal(2, joined);
                // Two joins are counted, and the room's MaxConnectedPlayer property records 2.
                Assert.Equal(2, PhotonNetwork.room.customProperties["MaxConnectedPlayer"]);
                Assert.True(photon.IsMine);
            }
            finally
            {
                PhotonNetwork.Disconnect();
            }
        }

        [Fact]
        public void TheRadarIsScaledByItsSkillsAndDragsTurnTheModels()
        {
            WorldHost.Start(false);
            Transform radar = WorldHost.Player.GetComponentInChildren<PlayerRadar>().transform;
            // With the seeded radar skills, both radar children have an x scale of 2.
            Assert.Equal(2f, radar.GetChild(0).localScale.x, 3);
            Assert.Equal(2f, radar.GetChild(1).localScale.x, 3);

            var mon = new GameObject("mon").transform;
            var pers = new GameObject("pers").transform;
            new GameObject("info").AddComponent<PokemonInfoRotator>().mon = mon;
            new GameObject("profile").AddComponent<ProfilePersRotator>().pers = pers;
            GameObject.Find("info").SendMessage("OnDrag", new Vector2(100, 0));
            GameObject.Find("profile").SendMessage("OnDrag", new Vector2(-40, 0));
            // Each rotator turns its model by minus half the drag's x in degrees. A drag of 100
            // gives -50, which is 310, and a drag of -40 gives 20.
            Assert.Equal(310f, mon.eulerAngles.y, 1);
            Assert.Equal(20f, pers.eulerAngles.y, 1);
        }

        [Fact]
        public void TheTiltAndTheHeldAxisButtonDriveTheirAxes()
        {
            WorldHost.Start(false);
            UnityHost.SetAcceleration(new Vector3(0.5f, 0, 0));
            var axes = new GameObject("axes");
            // The components are added while inactive, so their fields are set before they are
            // enabled.
            axes.SetActive(false);
            var tilt = axes.AddComponent<UIVirtualAxisGyro>();
            var forward = axes.AddComponent<UIVirtualAxis>();
            tilt.typeButton = KeyInput.Horizontal;
            tilt.sensitivity = 2f;
            forward.typeButton = KeyInput.Vertical;
            axes.SetActive(true);
            var back = new GameObject("back");
            back.SetActive(false);
            var backward = back.AddComponent<UIVirtualAxis>();
            backward.typeButton = KeyInput.Vertical;
            backward.directionalAxis = UIVirtualAxis.DirectionalAxis.Backward;
            back.SetActive(true);
            UnityHost.Frame();
            // An x acceleration of 0.5 times a sensitivity of 2 gives a tilt axis of 1.
            Assert.Equal(1f, tilt.virtAxis.AxisValue, 3);

            // Hidden and shown again, the first button is still the one that eases the axis back.
            axes.SetActive(false);
            axes.SetActive(true);
            forward.SendMessage("OnPress", true);
            WorldHost.Seconds(0.5f);
            float held = forward.virtAxis.AxisValue;
            // Held for 0.5 s, the axis is part of the way up. Released, it eases back by at least
            // 0.05.
            Assert.InRange(held, 0.1f, 0.9f);
            forward.SendMessage("OnPress", false);
            WorldHost.Seconds(0.5f);
            Assert.InRange(forward.virtAxis.AxisValue, 0f, held - 0.05f);

            // A button hidden while held lets go: the axis comes back to 0 and the other takes presses.
            backward.SendMessage("OnPress", true);
            WorldHost.Seconds(0.5f);
            // Both buttons share the Vertical axis, so holding the backward one drives
            // forward.virtAxis negative.
            Assert.True(forward.virtAxis.AxisValue < -0.1f);
            back.SetActive(false);
            WorldHost.Seconds(1);
            // Hiding the held button returns the axis to exactly 0 within a second.
            Assert.Equal(0f, forward.virtAxis.AxisValue);
            forward.SendMessage("OnPress", true);
            WorldHost.Seconds(0.5f);
            // The forward button still takes presses afterwards.
            Assert.True(forward.virtAxis.AxisValue > 0.1f);
        }
    }
}
