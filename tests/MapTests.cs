/*
 * Drives the game through frames of UnityHost, from boot to the map screen, and checks what the
 * map offers: the HUD's labels against the user's data, each HUD button's window, the settings'
 * language and sound buttons, the fight button's message and the HUD's unsubscribing when the map
 * is left. It also checks day or night on tile activation and the tile streaming around a moving
 * player. BootToMap is the shared entry, and Click is the way every button is pressed. Controllers
 * are static singletons shared across tests, so each test boots anew, and Dispose quits the host
 * so no object keeps listening.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActionStreetMap.Core;
using engine.controllers;
using engine.unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The map screen, its HUD and the tiles around the player (issue 6).</summary>
    [Collection("Unity")]
    public class MapTests : IDisposable
    {
        /// <summary>
        /// Has nothing to release. Showing it makes ScreenController release the screen that is
        /// active, which is how the tests leave or reset the map without loading another real
        /// screen.
        /// </summary>
        sealed class OtherScreen : BaseGameScreen { public override void Release() { } }

        // The map's objects go with their subscriptions, so later tests do not hear them.
        public void Dispose() { UnityHost.Quit(); }

        /// <summary>
        /// Both waits are bounded, at 600 and 300 frames, so a boot that never reaches a state does
        /// not hang the run. The test then fails on its own asserts instead.
        /// </summary>
        static void BootToMap()
        {
            // Climbs from the test binary's folder until one holds Game.csproj, and finds the
            // resources folder relative to that root.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
            // The save folder is fixed under the temp folder and wiped on every boot, so each test
            // starts as a new player with nothing saved.
            string save = Path.Combine(Path.GetTempPath(), "map-tests");
            // Quit first: the objects of an earlier test leave their subscriptions as they go.
            UnityHost.Quit();
            // Deleted after Quit and before Init, so Init always starts on an empty save folder.
            if (Directory.Exists(save)) Directory.Delete(save, true);
            UnityHost.Init(save, Path.Combine(root, "003_engine", "Resources"));
            // Reset to NONE so the wait below sees the state this boot reaches, not one left over
            // from an earlier test.
            AppStateController.Get.SetState(AppStateController.States.NONE);
            // A map left active by an earlier test is released first, so Show loads it anew.
            ScreenController.Get.ShowScreen(new OtherScreen());
            // The new InitController starts the boot. Its progress is seen only through
            // AppStateController's state.
            new GameObject("InitController").AddComponent<InitController>();
            for (int i = 0; i < 600 && AppStateController.Get.CurrentState != AppStateController.States.APP_INIT_COMPLETE; i++)
                UnityHost.Frame();

            // What the nick window does for a new player: the user, then the map.
            UserController.Get.InitUserData("Tester");
            // Shows the map, then waits for IN_MAP in up to 300 frames.
            MapScreen.Get.Show();
            for (int i = 0; i < 300 && AppStateController.Get.CurrentState != AppStateController.States.IN_MAP; i++)
                UnityHost.Frame();
            // Three more frames run after IN_MAP before any test reads the HUD.
            UnityHost.Frames(3);
        }

        /// <summary>
        /// Picks the last active object in UnityHost.Objects with the name, so a newer object wins
        /// over an older one of the same name. Last throws if none matches. DontRequireReceiver
        /// lets an object without an OnClick handler pass quietly. The frame after the message lets
        /// work started by the click run before the caller looks.
        /// </summary>
        static void Click(string name)
        {
            UnityHost.Objects.Last(o => o.activeInHierarchy && o.name == name).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            UnityHost.Frame();
        }

        [Fact]
        public void MapScreenReachesInMapWithItsHud()
        {
            BootToMap();

            // A full boot ends in IN_MAP with the scene named Map loaded and both UIMap and
            // Notifies created.
            Assert.Equal(AppStateController.States.IN_MAP, AppStateController.Get.CurrentState);
            Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.NotNull(UIMap.Get);
            // Each HUD label holds the ToString of its source: the coin balance, the user's cups
            // and the lures count.
            Assert.Equal(UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS).ToString(), UIMap.Get.CoinsCnt.text);
            Assert.Equal(UserController.Get.CurrentUser.user.cups.ToString(), UIMap.Get.cups.text);
            Assert.Equal(UserArtikulController.Get.GetLuresCount().ToString(), UIMap.Get.LuresCnt.text);
            Assert.NotNull(Notifies.Get);
        }

        [Fact]
        public void HudButtonsOpenTheirWindowsAndClosingReturnsToTheMap()
        {
            BootToMap();
            // The getters are lambdas because Get is read after the click and again after closing,
            // when it is expected to have become null.
            var windows = new Dictionary<string, Func<BaseGameWindow>>
            {
                { "DeckBtn", () => MenuWindow.Get },
                { "RatingBtn", () => RatingWindow.Get },
                { "ProfileBtn", () => ProfileWindow.Get },
                { "SettingsBtn", () => SettingsWindow.Get },
                { "BankBtn", () => BankWindow.Get },
                { "ShopBtn", () => ShopWindow.Get },
                { "InventoryBtn", () => InventoryWindow.Get },
                { "IncubatorBtn", () => IncubatorWindow.Get },
                { "LeagueBtn", () => LeaguesWindow.Get },
            };
            // Counted from what is open already (an offline device has its message up).
            int before = WindowController.Get.ShowWindowsCount;
            // For each button, clicking it must open exactly one more window than were open
            // before. Closing that window must bring the count back and leave the HUD active.
            foreach (var pair in windows)
            {
                Click(pair.Key);
                BaseGameWindow window = pair.Value();
                Assert.True(window != null && window.IsShow, pair.Key);
                Assert.Equal(before + 1, WindowController.Get.ShowWindowsCount);

                // The close button is found by the window's type name plus "Close", for example
                // MenuWindow gives "MenuWindowClose".
                Click(window.GetType().Name + "Close");
                // A window's Get becomes null once it is closed.
                Assert.Null(pair.Value());
                Assert.Equal(before, WindowController.Get.ShowWindowsCount);
                Assert.True(UIMap.Get.gameObject.activeInHierarchy);
            }
        }

        [Fact]
        public void SettingsLanguageButtonChangesTheTranslation()
        {
            BootToMap();
            // Settings is opened first, so the language buttons exist to be clicked.
            Click("SettingsBtn");

            Click("Russian");
            // The title is read while Russian is active. English is clicked before the assert, so
            // a failing assert does not leave the language switched for later tests.
            string cups = LocalizationManager.GetTranslate("ui.cups_info.title");
            Click("English");

            Assert.Equal("Кубки", cups);
        }

        [Fact]
        public void SettingsSoundOffSilencesTheSounds()
        {
            BootToMap();
            var sounds = new List<string>();
            // Sounds are counted by log lines that start with "[sound]". Play is called once
            // before the sound button and once after, so a single line means the second was
            // silent.
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("[sound]")) sounds.Add(text); };
            Application.logMessageReceived += log;
            SoundsController.Play(AudioEvent.CUBES_FLY);

            Click("SettingsBtn");
            Click("SoundBtn");
            SoundsController.Play(AudioEvent.CUBES_FLY);
            // Removed before the assert, so the handler stops collecting even if the assert fails.
            Application.logMessageReceived -= log;

            Assert.Single(sounds);
        }

        [Fact]
        public void FightButtonWithFewerThanThreeCreaturesShowsItsMessage()
        {
            BootToMap();
            // The message path only applies to a player with fewer than three creatures, which a
            // new player is.
            Assert.True(UserPixelmonController.Get.GetUserPixelMons().Count < 3);

            Click("pvpBtn");

            // Shown, or queued behind a message already up.
            Assert.Contains(UnityHost.Objects.Select(o => o.GetComponent<MessageWindow>()).Where(w => w != null),
                w => ((MessageWindowParams)w.ShowParams).text == LocalizationManager.GetTranslate("trainer_no_pokemon.info"));
            // No enemy search starts.
            Assert.Null(SearchEnemyWindow.Get);
        }

        [Fact]
        public void HudLeftWhileAnAdIsPendingNoLongerHearsCoinChanges()
        {
            BootToMap();
            UIMap hud = UIMap.Get;
            // The map's ad grants cubes, so the hud still waits for coins when the map is left.
            Click("AdsBtn");
            // Showing OtherScreen leaves the map. The frame lets the HUD go, which UIMap.Get being
            // null confirms.
            ScreenController.Get.ShowScreen(new OtherScreen());
            UnityHost.Frame();
            Assert.Null(UIMap.Get);

            // A later coin change starts no coin animation on the hud that is gone.
            UserController.Dispatch(UserController.EventType.USER_MONEY_CHANGED, new UserController.EventData((int)MoneyType.MONEY_TYPE_COINS, 5));
            Assert.False(hud.IsInvoking("CoinsAnimationStart"));
        }

        [Fact]
        public void DayOrNightIsChosenByTheHourWhenATileActivates()
        {
            BootToMap();
            // Day runs from 6 inclusive to 21 exclusive. For example 20:59 gives Day, while 21:00
            // and 05:59 give Night.
            int hour = DateTime.Now.Hour;
            DayTime expected = hour >= 6 && hour < 21 ? DayTime.Day : DayTime.Night;
            // The opposite value is set first, so the assert proves that the activation itself
            // changed it.
            MapScreen.currentDayTime = expected == DayTime.Day ? DayTime.Night : DayTime.Day;

            ASMController.Dispatch(ASMController.EventType.TILE_ACTIVATE, new TimeManagerEventData());

            Assert.Equal(expected, MapScreen.currentDayTime);
            // The fog colour follows the chosen time of day.
            Assert.Equal(expected == DayTime.Day ? MapDayNightController.fogDayColor : MapDayNightController.fogNightColor, RenderSettings.fogColor);
        }

        [Fact]
        public void MovingAcrossATileBorderLoadsTheTilesAheadAndDeactivatesThoseBehind()
        {
            // Unlike BootToMap, nothing is booted. The temp folder serves as the resources folder,
            // and ASMController is built by hand below.
            UnityHost.Quit();
            UnityHost.Init(Path.Combine(Path.GetTempPath(), "map-tests"), Path.GetTempPath());
            var events = new List<string>();
            var handlers = new List<KeyValuePair<ASMController.EventType, Action<BaseASMEventData>>>();
            // A recorder is subscribed to every ASM event type. It writes the type, plus "X_Y"
            // tile indices when the payload is TimeManagerEventData, for example "TILE_ACTIVATE
            // 2_0".
            foreach (ASMController.EventType type in Enum.GetValues(typeof(ASMController.EventType)))
            {
                ASMController.EventType t = type;
                Action<BaseASMEventData> h = d =>
                {
                    var tile = d as TimeManagerEventData;
                    events.Add(t + (tile == null ? "" : " " + tile.indexTileX + "_" + tile.indexTileY));
                };
                // The exact delegates are kept so that finally unsubscribes what was subscribed.
                handlers.Add(new KeyValuePair<ASMController.EventType, Action<BaseASMEventData>>(t, h));
                ASMController.Subscribe(t, h);
            }
            try
            {
                AppStateController.Get.SetState(AppStateController.States.GAME_LOADING);
                Transform player = new GameObject("Player").transform;
                // The player is registered before ASMController exists.
                MapUnitsController.Get.MyPlayer = player;
                ASMController asm = new GameObject("ASM").AddComponent<ASMController>();
                UnityHost.Frames(2);
                // Outside IN_MAP, ASMController raises no events.
                Assert.Empty(events);

                // The map starts with the map screen up.
                AppStateController.Get.SetState(AppStateController.States.IN_MAP);
                UnityHost.Frames(2);
                Assert.Equal(1, events.Count(e => e == "RELATIVE_POINT_INITED"));
                // Entering IN_MAP sets the relative point once and activates a 3 by 3 block of
                // tiles, indices -1 to 1 around 0_0.
                Assert.Equal(9, events.Count(e => e.StartsWith("TILE_ACTIVATE")));
                events.Clear();

                // Just over the border between tile 0 and tile 1 (tile i is centred at i * TileSize).
                player.position = new Vector3(asm.TileSize * 0.51f, 0, 0);
                UnityHost.Frame();
                // OrderBy makes the comparison independent of the order events are dispatched in.
                Assert.Equal(new[] { "TILE_DEACTIVATE -1_-1", "TILE_DEACTIVATE -1_0", "TILE_DEACTIVATE -1_1",
                    "TILE_LOAD_START 2_-1", "TILE_LOAD_START 2_0", "TILE_LOAD_START 2_1" }, events.OrderBy(e => e));
                events.Clear();

                // On the next frame the column 2 loads finish, and each is created and activated.
                UnityHost.Frame();
                Assert.Equal(new[] { "TILE_ACTIVATE 2_-1", "TILE_ACTIVATE 2_0", "TILE_ACTIVATE 2_1",
                    "TILE_CREATE 2_-1", "TILE_CREATE 2_0", "TILE_CREATE 2_1" }, events.OrderBy(e => e));

                // The geo and map coordinates convert both ways around the first device position.
                GeoCoordinate geo = asm.GetGeoPositionByMap(120f, -80f);
                MapPoint back = asm.GetMapByGeoPosition(geo);
                // The round trip must return the map point to two decimal places.
                Assert.Equal(120f, back.X, 2);
                Assert.Equal(-80f, back.Y, 2);
            }
            finally
            {
                foreach (var h in handlers) ASMController.Unsubscribe(h.Key, h.Value);
            }
        }
    }
}
