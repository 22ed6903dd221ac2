/*
 * Plays a race fight end to end by advancing host frames and checking the Photon room, the active
 * scene, app state, screens and spawned objects. Each test fills the map, chest, bonus and loot
 * tables through Data, opens FightScreen for the map, then steps frames past the freeze and race
 * limits. The constructor builds a user and points the host at the engine's resources; Dispose
 * closes the room and destroys every root object, so no subscription carries into the next test.
 * Sharing the "Unity" collection, xUnit runs these classes one at a time, since they all use the
 * same static host and singletons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using engine.controllers;
using engine.events;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>The race fight (issue 12), played through frames of the Unity and Photon stand-ins.</summary>
    [Collection("Unity")]
    public class FightTests : IDisposable
    {
        /// <summary>
        /// LootId serves both as the bonus item's artikul and as the id of the on-map bonus record
        /// that spawns it.
        /// </summary>
        const int MapId = 1, ChestOnMapId = 5, BonusId = 9, LootId = 100; // the loot: a cube of the data set

        public FightTests()
        {
            // A new user (the chest's loot goes to it), then the game's resources.
            string dir = EconomyHost.Start();
            UserController.Get.InitUserData("Ash");
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
            UnityHost.Init(dir, Path.Combine(root, "003_engine", "Resources"));
            // The boot object raises the scene events; its Start (the app) does not run.
            new GameObject("Init").AddComponent<InitController>().enabled = false;
            // A room left open by earlier code is closed before the init screen is shown.
            FightController.Get.CloseRoom();
            InitScreen.Get.Show();
        }

        /// <summary>Leaves the fight, lets the map finish loading, then destroys every object, so that none stays subscribed.</summary>
        public void Dispose()
        {
            FightController.Get.CloseRoom();
            Frames(30);
            // Only root objects are destroyed; Unity destroys their children with them.
            foreach (GameObject o in UnityHost.Objects.Where(o => o.transform.parent == null))
                UnityEngine.Object.Destroy(o);
            Frames(1);
        }

        static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                UnityHost.Frame();
                MainUpdate.GlobalDispatch();
            }
        }

        static ChestSpawnPoint Point(string name, params int[] chestIds)
        {
            return new ChestSpawnPoint { prefab_name = name, chest_spawn_ids = chestIds.ToList() };
        }

        static GroupChestSpawnPoint Group(string tag, int min, int max, params ChestSpawnPoint[] points)
        {
            return new GroupChestSpawnPoint { group_tag = tag, min_chest_count = min, max_chest_count = max, list_spawn_point = points.ToList() };
        }

        /// <summary>
        /// The second entry is added only when value2 is given; otherwise key2 is ignored. Clearing
        /// first removes rows left by earlier tests.
        /// </summary>
        static void Table<K, V>(engine.data.StorageData<K, V> table, K key, V value, K key2 = default(K), V value2 = null) where V : class, new()
        {
            table.Clear();
            table.InitData(value2 == null ? new Dictionary<K, V> { { key, value } } : new Dictionary<K, V> { { key, value }, { key2, value2 } });
        }

        /// <summary>A race map of scene RaceMap1 (1 s of freeze, 3 s of race); chest kind 1 (chance 1) holds the loot, kind 2 (chance 0) nothing.</summary>
        static void Data(params GroupChestSpawnPoint[] groups)
        {
            Table(MapStorageData.Get, MapId, new MapData
            {
                id = MapId, botIDs = new List<int>(), groupsChestSpawnPoint = groups.ToList(), mapRewards = new List<MapRewardData>(),
                mapData = new MapSettingsData { sceneName = "RaceMap1" }, modeSettings = new ModeSettingsData { limitStartTime = 1, limitTime = 3 },
            });
            // Kind 1 always spawns chest-on-map 5; kind 2, with chance 0, maps to 6 and is never
            // chosen.
            Table(ChestBuyStorageData.Get, 1, new ChestSpawnData { chance = 1, chestOnMapId = ChestOnMapId }, 2, new ChestSpawnData { chance = 0, chestOnMapId = ChestOnMapId + 1 });
            Table(ChestOnMapStorageData.Get, ChestOnMapId, new ChestOnMapData { id = ChestOnMapId, prefabName = "Chest", bonusId = BonusId },
                ChestOnMapId + 1, new ChestOnMapData { id = ChestOnMapId + 1, prefabName = "Chest", bonusId = BonusId + 1 });
            // Prob 100 with a min and max of 1 makes every opening drop exactly one LootId
            // artikul.
            Table(BonusStorageData.Get, BonusId, new BonusData { id = BonusId, needs = new List<NeedData>(), items = new List<BonusItemData>
                { new BonusItemData { type = BonusItemType.TYPE_ARTIKUL, artikulId = LootId, minAmount = 1, maxAmount = 1, prob = 100 } } });
            Table(BonusOnMapStorageData.Get, LootId, new BonusOnMapData { id = LootId, prefabName = "Bonus", artikulId = LootId });
        }

        static ChestConfigurator[] Chests()
        {
            // Gathers every live ChestConfigurator, so a destroyed chest drops out of the result.
            return UnityHost.Objects.Select(o => o.GetComponent<ChestConfigurator>()).Where(c => c != null).ToArray();
        }

        [Fact]
        public void RaceGoesFromRoomToKillCamAndBack()
        {
            Data(Group("chests_1", 1, 1, Point("ChestPoint1", 1)));
            FightScreen.Get.Show(MapId);
            Frames(5);

            Assert.True(PhotonNetwork.inRoom && FightController.Get.IsFightProcess);
            Assert.Equal("RaceMap1", SceneManager.GetActiveScene().name);
            Assert.Equal(AppStateController.States.IN_FIGHT, AppStateController.Get.CurrentState);
            // The player is found by the Photon view id the respawn controller recorded for it.
            int viewId = FightController.Get.ProcessModeFight.PlayerRespawnController.myPhotonID;
            PhotonView player = UnityHost.Objects.Select(o => o.GetComponent<PhotonView>()).Single(v => v != null && v.viewID == viewId);
            // The player stands on one of its own team's respawn points.
            Assert.Contains(player.transform.position, RespawnUnitsController.Get.ListMyCommandRespawn.Select(t => t.position));
            Assert.True(PhotonNetwork.room.open);
            // The room stays open and no chest exists during the freeze.
            Assert.Empty(Chests());

            Frames(32); // the freeze ends: the room closes, the chest spawns
            Assert.False(PhotonNetwork.room.open || PhotonNetwork.room.visible);
            ChestConfigurator chest = Chests().Single();
            Assert.True(chest.chest.activeSelf);

            // Damage destroys the chest within a frame and spawns the loot as a bonus that is
            // thrown with a non-zero velocity.
            chest.ApplyDamage();
            Frames(1);
            Assert.Empty(Chests());
            BonusConfigurator bonus = UnityHost.Objects.Select(o => o.GetComponent<BonusConfigurator>()).Single(b => b != null);
            Assert.Equal(LootId, bonus.artikulId);
            Assert.NotEqual(Vector3.zero, bonus.GetComponent<Rigidbody>().velocity);

            Frames(60); // the race time is over
            Assert.True(KillCamScreen.Get.IsActive);
            Assert.NotNull(GameObject.Find("UIKillCam"));

            // Restarting reopens the room and returns to the fight screen.
            FightController.Get.RestartBattle();
            Frames(5);
            Assert.True(FightScreen.Get.IsActive && FightController.Get.IsFightProcess && PhotonNetwork.room.open);

            FightController.Get.RoomController.LeaveBattle();
            Frames(2);
            Assert.False(PhotonNetwork.inRoom || FightController.Get.IsFightProcess);
            Assert.True(MapScreen.Get.IsActive);
        }

        [Fact]
        public void LostConnectionLeavesToTheMapWithItsMessage()
        {
            // No chest groups, since this test needs only a running fight.
            Data();
            FightScreen.Get.Show(MapId);
            Frames(5);
            Assert.True(FightController.Get.IsFightProcess);

            PhotonNetwork.LoseConnection();
            Frames(1);
            Assert.False(FightController.Get.IsFightProcess);
            Assert.True(MapScreen.Get.IsActive);
            // The lost-connection message is shown on the map.
            Assert.Equal("Прерван коннект - выходим в лобби", (MessageWindow.Get.ShowParams as MessageWindowParams).text);
        }

        [Fact]
        public void TimePointsFireInTheirOrderOfTime()
        {
            var fired = new List<string>();
            float start = Time.time, freezeAt = 0f;
            Action<FightTimeController.TimePointData> onFreeze = p => { fired.Add("freeze"); freezeAt = Time.time - start; };
            Action<FightTimeController.TimePointData> onRace = p => fired.Add("race");
            FightTimeController.Subscribe(FightTimeController.EventType.EndFreeze, onFreeze);
            FightTimeController.Subscribe(FightTimeController.EventType.EndRace, onRace);
            var clock = new FightTimeController();
            try
            {
                // EndRace is registered before EndFreeze, yet they fire in the order of their
                // times, 1 s and then 2 s.
                clock.RegisterTimePoint(FightTimeController.EventType.EndRace, 2, 0);
                clock.RegisterTimePoint(FightTimeController.EventType.EndFreeze, 1, 0);
                clock.StartDispatch();
                Frames(29);
                // After 29 frames the 1 s point has not yet been reached.
                Assert.Empty(fired);
                Frames(70);
                Assert.Equal(new[] { "freeze", "race" }, fired);
                // The freeze event fires within 0.05 s after its 1 s mark.
                Assert.InRange(freezeAt, 1f, 1.05f);
            }
            finally
            {
                // The handlers are static, so they are removed even when an assertion fails.
                clock.Release();
                FightTimeController.Unsubscribe(FightTimeController.EventType.EndFreeze, onFreeze);
                FightTimeController.Unsubscribe(FightTimeController.EventType.EndRace, onRace);
            }
        }

        [Fact]
        public void ChestsSpawnByGroupCountAndChance()
        {
            // Group chests_1 takes 2 of its 3 points, each holding the chest of chance 1 (not the one of chance 0);
            // a group with no points in the scene spawns nothing.
            Data(Group("chests_1", 2, 2, Point("ChestPoint1", 2, 1), Point("ChestPoint2", 2, 1), Point("ChestPoint3", 2, 1)),
                 Group("chests_9", 1, 1, Point("ChestPoint1", 1)));
            FightScreen.Get.Show(MapId);
            // Enough frames to pass the freeze and let the chests spawn.
            Frames(37);

            ChestConfigurator[] chests = Chests();
            Assert.Equal(2, chests.Length);
            foreach (ChestConfigurator chest in chests)
            {
                chest.ApplyDamage(); // alive: only a chest of the chance-1 kind gives the loot
                Frames(1);
            }
            // Each of the two chests drops one bonus.
            Assert.Equal(2, UnityHost.Objects.Count(o => o.GetComponent<BonusConfigurator>() != null));
        }

        [Fact]
        public void RoomCountsThePlayersThatJoin()
        {
            Data();
            FightScreen.Get.Show(MapId);
            Frames(5);
            int viewId = FightController.Get.ProcessModeFight.PlayerRespawnController.myPhotonID;
            GameObject player = UnityHost.Objects.Single(o => o.GetComponent<PhotonView>() != null && o.GetComponent<PhotonView>().viewID == viewId);

            // PUN's callback for two players joining the room, which the master's own player counts.
            player.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer(false, 2));
            // Two joins lead the room to store 2 under "MaxConnectedPlayer".
            player.SendMessage("OnPhotonPlayerConnected", new PhotonPlayer(false, 3));
            Assert.Equal(2, PhotonNetwork.room.customProperties["MaxConnectedPlayer"]);
        }

        [Fact]
        public void PlayerRespawnsAtAPointOfItsTeam()
        {
            foreach (MapRespawnType side in new[] { MapRespawnType.ENEMY_COMMAND, MapRespawnType.MY_COMMAND, MapRespawnType.ENEMY_AI })
            {
                // One tagged respawn point per team type, placed at x = the enum value times 10 so
                // that each position identifies its type.
                var point = new GameObject(side.ToString()) { tag = LayerDefinitions.RespawnPointTag };
                point.transform.position = new Vector3((int)side * 10, 0, 0);
                point.AddComponent<RespawnUnitsConfigurator>().RespawnType = side;
            }

            // No map or fight is set up; the respawn works from the scene's points alone.
            int viewId = RespawnUnitsController.Get.RespawnPlayer();
            GameObject player = UnityHost.Objects.Single(o => o.GetComponent<PhotonView>() != null && o.GetComponent<PhotonView>().viewID == viewId);
            Assert.Equal(new Vector3((int)MapRespawnType.MY_COMMAND * 10, 0, 0), player.transform.position);
            // The ENEMY_AI point is listed as the only enemy AI respawn.
            Assert.Single(RespawnUnitsController.Get.ListEnemyAIRespawn);
        }
    }
}
