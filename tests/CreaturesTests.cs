// Tests of the creatures (issues 9-11): the deck (D4, E6, E7, F1-F4), the catch (K1, K2) and the gold
// bars (D6, L1, E1, N4) of ../shared/gaps/jobs.md, one test a job, then their rules; with the data set
// loaded (EconomyHost), a new user and the game's prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using engine.unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Helpers that every test here goes through. Start rebuilds the world and the user. The other
    /// helpers find live components, send NGUI-style messages and read the deck's cards, so the
    /// tests drive the game's real handlers rather than calling its logic directly.
    /// </summary>
    static class CreaturesHost
    {
        // A screen that only ends the one a test left active (ScreenController keeps it across tests).
        class NoScreen : BaseGameScreen { public override void Release() { } }

        /// <summary>
        /// Each test calls this first, and the order of its steps matters. The old scene ends, then
        /// EconomyHost.Start gives the data folder that UnityHost.Init needs. The screen, user and
        /// held creatures are set up only after Init, so they live in the new world. Each id passed
        /// is added as one held creature; with no ids the user holds none.
        /// </summary>
        public static void Start(params int[] creatures)
        {
            // Quit ends the objects of the test before as Unity would (OnDestroy drops their subscriptions).
            UnityHost.Quit();
            var dir = EconomyHost.Start();
            // Walks up from the test binary's folder to the one holding Game.csproj to reach the
            // project's Resources. If no folder above has that file, Parent becomes null and
            // reading FullName throws.
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "Game.csproj")))
                root = root.Parent;
            UnityHost.Init(dir, Path.Combine(root.FullName, "003_engine", "Resources"));
            // Flick's x of 540 is half of the 1080 given here.
            UnityHost.SetScreen(1080, 1920, 320);
            // The project's gravity (its physics settings are not in the repository): weak enough that
            // the tutorial's fixed first throw (force 42, from the centre) reaches the creature.
            Physics.gravity = new Vector3(0f, -5f, 0f);
            ScreenController.Get.ShowScreen(new NoScreen());
            UserController.Get.InitUserData("Ash");
            // PatchPixelmonLevelAndHP runs after the adds, so every creature given here starts
            // with HP. Tests that zero a creature's HP do it after Start; the deck test that calls
            // it again later uses it to heal.
            foreach (var id in creatures)
                UserArtikulController.Get.AddUserArtikulByArtikulId(id, 1);
            UserPixelmonController.Get.PatchPixelmonLevelAndHP();
        }

        /// <summary>
        /// The record returned is the one the game reads, so tests change hp, isNew, level and
        /// amount on it and the game sees the change.
        /// </summary>
        public static UserArtikul Held(int id) { return UserArtikulController.Get.GetUserArtikulByArtikulId(id); }

        /// <summary>
        /// Only active objects count, and each gives its first component of type T. The query is
        /// lazy, so it reflects the world at the moment it is enumerated; the bar test relies on
        /// this to recount bars after a strike.
        /// </summary>
        public static IEnumerable<T> Find<T>() where T : Component
        {
            return UnityHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);
        }

        /// <summary>
        /// DontRequireReceiver makes a click on an object without an OnClick handler a no-op rather
        /// than an error.
        /// </summary>
        public static void Click(GameObject o) { o.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver); }

        /// <summary>
        /// Cards come from the block's Table child in child order. Inactive children are skipped,
        /// so a card hidden when a block shrinks is not counted.
        /// </summary>
        public static List<DeckItem> Cards(GameObject block)
        {
            var table = block.transform.Find("Table");
            return Enumerable.Range(0, table.childCount).Select(i => table.GetChild(i))
                .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<DeckItem>()).ToList();
        }

        public static int[] Ids(IEnumerable<DeckItem> cards) { return cards.Select(c => c.MonData.id).ToArray(); }

        /// <summary>A finger flick up the throw area, frame by frame, as NGUI delivers it.</summary>
        public static void Flick(GameObject area, float pixelsPerFrame)
        {
            var pos = new Vector2(540, 300);
            UnityHost.SetTouches(new Touch { position = pos, phase = TouchPhase.Began });
            area.SendMessage("OnPress", true);
            for (int i = 0; i < 3; i++)
            {
                UnityHost.Frame();
                pos.y += pixelsPerFrame;
                UnityHost.SetTouches(new Touch { position = pos, phase = TouchPhase.Moved });
                area.SendMessage("OnDrag", new Vector2(0, pixelsPerFrame));
            }
            area.SendMessage("OnDragEnd");
            area.SendMessage("OnPress", false);
            // With no touches given, later frames see no finger on the screen.
            UnityHost.SetTouches();
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one at a time. That is needed here because UnityHost,
    /// Time, PlayerPrefs and the controllers' Get instances are static and shared.
    /// </summary>
    [Collection("Unity")]
    public class CreaturesTests
    {
        #region Issue 9: the deck

        [Fact]
        public void Deck_ShowsTheTeamMyCreaturesAndTheOnesToFind()
        {
            CreaturesHost.Start(1, 2, 3);
            // Creature 2 at 0 HP cannot be on the team, so the team is 1 and 3 and creature 2 goes
            // to the second block.
            CreaturesHost.Held(2).hp = 0;
            UserController.Get.CurrentUser.alreadySeenPixelmons.Add(4);

            DeckScreen.Get.Show();
            UnityHost.Frames(2);

            var deck = CreaturesHost.Find<UIDeck>().Single();
            Assert.Equal(new[] { 1, 3 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[0])));
            // The team shown is also what the deck saves.
            Assert.Equal(new[] { 1, 3 }, UserController.Get.GetSavedPixelmonDeck().Select(m => m.id).ToArray());
            Assert.Equal(new[] { 2 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[1])));
            // The seen creature 4 by its picture, and no silhouette: the total is 4.
            var toFind = CreaturesHost.Cards(deck.tmpBlocks[2]);
            Assert.Single(toFind);
            Assert.All(toFind, c => Assert.True(c.uncnownMon.gameObject.activeSelf && !c.realMon.gameObject.activeSelf));
            // The block is as high as its rows of three cards, the seen ones included, plus 150.
            var found = deck.tmpBlocks[2].GetComponent<ContainerToBeFound>();
            // One card makes one row, so the container is one card high plus 150.
            Assert.Equal(found.deckItem.GetComponent<UIWidget>().height + 150, found.container.height);

            // A tap opens the card's menu; its info button opens the creature's window.
            var card = CreaturesHost.Cards(deck.tmpBlocks[0])[0];
            CreaturesHost.Click(card.realMon.gameObject);
            Assert.True(card.menu.gameObject.activeSelf);
            // Opened from the deck, the info window shows the upgrade button; the fight chooser
            // below expects it hidden.
            CreaturesHost.Click(card.monInfoBtn.gameObject);
            Assert.Equal(card.MonData.title, PokemonInfoWindow.Get.title.text);
            Assert.True(PokemonInfoWindow.Get.upgradeBtn.gameObject.activeSelf);
        }

        [Fact]
        public void ToFind_ACaughtCreatureThatWasSeenLeavesASilhouetteForEachOneNotCaught()
        {
            CreaturesHost.Start(1);
            UserController.Get.CurrentUser.alreadySeenPixelmons.Add(1);

            DeckScreen.Get.Show();
            UnityHost.Frames(2);

            // A caught creature gets no card in this block, seen or not. The other three creatures
            // are not caught, so each shows as a silhouette.
            Assert.Equal(3, CreaturesHost.Cards(CreaturesHost.Find<UIDeck>().Single().tmpBlocks[2]).Count);
        }

        [Fact]
        public void MyCreatures_AreSortedReadyToTrainThenNewThenByCombatPower()
        {
            CreaturesHost.Start(1, 2, 3, 4);
            UserArtikulController.Get.AddUserArtikulByArtikulId(2, 1); // 2 held: ready to train at level 1
            // Only creature 1 keeps its HP, so it alone is on the team and 2, 3 and 4 go to the
            // second block. There, 2 comes first because it can be trained, 3 next because it is
            // new, and 4 last.
            foreach (var id in new[] { 2, 3, 4 })
            {
                CreaturesHost.Held(id).hp = 0;
                // isNew is cleared on 2 and 4, so only creature 3 counts as new.
                CreaturesHost.Held(id).isNew = id == 3;
            }

            DeckScreen.Get.Show();
            UnityHost.Frames(1);

            var deck = CreaturesHost.Find<UIDeck>().Single();
            Assert.Equal(new[] { 1 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[0])));
            Assert.Equal(new[] { 2, 3, 4 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[1])));
        }

        [Fact]
        public void Team_KeepsTheSavedOrderAndDropsCreaturesWithoutHp()
        {
            CreaturesHost.Start(1, 2, 3, 4);
            UserController.Get.SavePixelmonDeck(new List<int> { 4, 2, 1 });
            CreaturesHost.Held(2).hp = 0;

            DeckScreen.Get.Show();
            UnityHost.Frames(1);

            // Creature 2 leaves for lack of HP, 4 and 1 keep their saved order, and 3 fills the
            // third place.
            Assert.Equal(new[] { 4, 1, 3 }, UserController.Get.GetSavedPixelmonDeck().Select(m => m.id).ToArray());
        }

        [Fact]
        public void Move_SwapsAMemberOfTheTeamAndRefreshesTheBlocks()
        {
            CreaturesHost.Start(1, 2, 3, 4);
            DeckScreen.Get.Show();
            UnityHost.Frames(1);
            var deck = CreaturesHost.Find<UIDeck>().Single();
            var mine = CreaturesHost.Cards(deck.tmpBlocks[1]).Single();
            // With no saved deck, 1, 2 and 3 make up the team, so 4 is alone in the second block.
            Assert.Equal(4, mine.MonData.id);

            CreaturesHost.Click(mine.realMon.gameObject);
            CreaturesHost.Click(mine.moveBtn.gameObject);
            // In move mode the move item is shown and the second block is hidden until a team
            // member is picked.
            Assert.True(deck.moveItem.gameObject.activeSelf);
            Assert.False(deck.tmpBlocks[1].activeSelf);
            // The team's second card is creature 2. Picking it puts 4 in its place, sends 2 to the
            // second block and ends move mode.
            CreaturesHost.Click(CreaturesHost.Cards(deck.tmpBlocks[0])[1].realMon.gameObject);
            UnityHost.Frames(1);

            Assert.Equal(new[] { 1, 4, 3 }, UserController.Get.GetSavedPixelmonDeck().Select(m => m.id).ToArray());
            Assert.Equal(new[] { 1, 4, 3 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[0])));
            Assert.Equal(new[] { 2 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[1])));
            Assert.False(deck.moveItem.gameObject.activeSelf);
        }

        [Fact]
        public void Move_ABlockThatGetsShorterHidesItsLeftOverCards()
        {
            CreaturesHost.Start(1, 2, 3, 4);
            CreaturesHost.Held(3).hp = 0;
            CreaturesHost.Held(4).hp = 0;
            DeckScreen.Get.Show();
            UnityHost.Frames(1);
            var deck = CreaturesHost.Find<UIDeck>().Single();

            // Team 1 2, mine 3 4; healed, the moves fill the team to three and leave me one creature.
            UserPixelmonController.Get.PatchPixelmonLevelAndHP();
            // Each Move goes through the menus exactly as a player would, and runs a frame so the
            // blocks refresh.
            Move(deck, 3, 2);
            Move(deck, 4, 1);
            Assert.Equal(new[] { 4, 3, 2 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[0])));
            Assert.Equal(new[] { 1 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[1])));

            // With 2 and 3 at 0 HP the next move leaves a team of two: its third card is hidden.
            CreaturesHost.Held(2).hp = 0;
            CreaturesHost.Held(3).hp = 0;
            // Swapping in 1 for 4 leaves 2 and 3 on the team without HP, so they drop out and 4,
            // healed earlier, takes a place. The team is 1 and 4, and Cards skips the third, now
            // hidden, card.
            Move(deck, 1, 4);
            Assert.Equal(new[] { 1, 4 }, CreaturesHost.Ids(CreaturesHost.Cards(deck.tmpBlocks[0])));
        }

        // Moves one of my creatures onto a member of the team through the cards' menus.
        static void Move(UIDeck deck, int mine, int member)
        {
            // Single throws if the card is not in the expected block, so a wrong layout fails the
            // test here.
            var card = CreaturesHost.Cards(deck.tmpBlocks[1]).Single(c => c.MonData.id == mine);
            CreaturesHost.Click(card.realMon.gameObject);
            CreaturesHost.Click(card.moveBtn.gameObject);
            CreaturesHost.Click(CreaturesHost.Cards(deck.tmpBlocks[0]).Single(c => c.MonData.id == member).realMon.gameObject);
            UnityHost.Frames(1);
        }

        [Fact]
        public void Train_MergesTheCountPaysTheEssentialAndRaisesTheLevel_ShortOfEssentialNothingIsSpent()
        {
            CreaturesHost.Start(1);
            UserArtikulController.Get.AddUserArtikulByArtikulId(1, 2); // 3 held; level 1 asks 2 and 10 essential
            int essential = UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_ESSENTIAL);
            // The amount passed is the difference from the current balance, so the balance is
            // meant to end at 10, the level 1 price; the later check for 0 expects all of it
            // spent.
            UserController.Get.SetUserMoney(MoneyType.MONEY_TYPE_ESSENTIAL, 10 - essential);
            int trained = 0;
            // The handler records which creature was trained. The finally block removes it so it
            // does not outlive this test.
            Action<UserPixelmonController.EventData> onTrained = d => trained = d.artikulId;
            UserPixelmonController.Subscribe(UserPixelmonController.EventType.TRAINING_SUCCESS, onTrained);
            try
            {
                PokemonEvolutionWindow.Show(new PokemonEvolutionWindowParams { id = 1 });
                UnityHost.Frames(1);
                CreaturesHost.Click(GameObject.Find("EvolutionButton"));
                UnityHost.Frames(1);

                Assert.Equal(1, trained);
                // Training took creature 1 from level 1 to 2 and its count from 3 to 2. HP becomes
                // level 2's value, and the window closes.
                Assert.Equal(new[] { 2, 2 }, new[] { CreaturesHost.Held(1).level, CreaturesHost.Held(1).amount });
                Assert.Equal(UserPixelmonController.Get.GetPixelmonLevelByLevel(1, 2).hp, CreaturesHost.Held(1).hp);
                Assert.Equal(0, UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_ESSENTIAL));
                Assert.Null(PokemonEvolutionWindow.Get);

                // Level 2 asks 20 essential: nothing is spent.
                trained = 0;
                // With 0 essential against level 2's price of 20, TrainPixelmon returns false.
                // Level and count stay as they were, and no event fires, since trained stays 0.
                Assert.False(UserPixelmonController.Get.TrainPixelmon(1));
                Assert.Equal(new[] { 2, 2, 0 }, new[] { CreaturesHost.Held(1).level, CreaturesHost.Held(1).amount, trained });
            }
            finally
            {
                UserPixelmonController.Unsubscribe(UserPixelmonController.EventType.TRAINING_SUCCESS, onTrained);
            }
        }

        [Fact]
        public void ChooseFighter_RefusesTheOnesInTheFightAndWithoutHp()
        {
            CreaturesHost.Start(1, 2, 3);
            CreaturesHost.Held(3).hp = 0;
            PixelMonData chosen = null;
            var prms = new ChoosePixelmonWindowParams { onChoose = m => chosen = m };
            prms.exceptionList.Add(new ChoosePixelmonWindowParams.FightData { pixelMon = ArtikulController.Get.GetPixelMonDataByArtikulId(1) });
            ChoosePixelmonWindow.Show(prms);
            // Cards without MonData are left out. ToDictionary throws if two cards share a
            // creature id.
            var cards = ChoosePixelmonWindow.Get.GetComponentsInChildren<DeckItem>().Where(c => c.MonData != null).ToDictionary(c => c.MonData.id);

            // In fight mode the info button shows the creature without the upgrade.
            CreaturesHost.Click(cards[2].infoBtn.gameObject);
            // Closing the info window lets the later clicks reach the chooser's cards.
            Assert.False(PokemonInfoWindow.Get.upgradeBtn.gameObject.activeSelf);
            PokemonInfoWindow.Get.OnCloseClick();

            // Creature 1 is in the fight's exception list and 3 has 0 HP, so neither click
            // chooses, and the window stays open.
            CreaturesHost.Click(cards[1].realMon.gameObject);
            CreaturesHost.Click(cards[3].realMon.gameObject);
            Assert.Null(chosen);
            Assert.True(ChoosePixelmonWindow.Get.IsShow);

            // A valid pick calls onChoose with creature 2 and closes the window.
            CreaturesHost.Click(cards[2].realMon.gameObject);
            Assert.Equal(2, chosen.id);
            Assert.Null(ChoosePixelmonWindow.Get);
        }

        #endregion

        #region Issue 10: the catch

        static UICatch OpenCatch(int creature)
        {
            // The creature is shown at level 1; the test reads UICatch.Get only after two frames
            // have run.
            CatchScreen.Get.Show(new UICatchParameters { pixelMonData = ArtikulController.Get.GetPixelMonDataByArtikulId(creature), level = 1 });
            UnityHost.Frames(2);
            return UICatch.Get;
        }

        [Fact]
        public void Catch_AThrowSpendsACubeAndTheFirstCatchGrantsTheCreature()
        {
            // SetFirstInitSpawn is not called, so this is the game's first catch, and the catch is
            // expected to succeed. firstInitSpawn is true afterwards.
            CreaturesHost.Start();
            int cubes = UserArtikulController.Get.GetCubesCount();
            var ui = OpenCatch(1);

            CreaturesHost.Flick(ui.handler.gameObject, 460);
            // The cube is spent at the throw itself, before any frame runs.
            Assert.Equal(cubes - 1, UserArtikulController.Get.GetCubesCount());
            // Three hundred frames give the cube time to fly and the catch to finish.
            UnityHost.Frames(300);

            Assert.Equal(1, UserArtikulController.Get.GetUserArtikulCount(1));
            Assert.True(UserController.Get.CurrentUser.settings.firstInitSpawn);
            // Confirming the result returns the player to the map.
            CatchResultWindow.Get.OnOkClick();
            Assert.True(MapScreen.Get.IsActive);
        }

        [Fact]
        public void Catch_AMissShrinksTheRangeAndWithoutCubesTheShopOpensAtCubes()
        {
            CreaturesHost.Start();
            UserController.Get.SetFirstInitSpawn();
            var mon = ArtikulController.Get.GetPixelMonDataByArtikulId(2);
            float chance = mon.catchChance;
            int escape = mon.escapeChance;
            // A catch chance of -1000 makes the catch fail, and an escape chance of 0 keeps the
            // creature from running. Both are shared data values, so they are restored in finally
            // even when an assert fails.
            mon.catchChance = -1000;
            mon.escapeChance = 0;
            try
            {
                // Passing 1 minus the current count leaves exactly one cube, which this throw
                // spends.
                UserArtikulController.Get.AddUserArtikulByArtikulId(ArtikulController.Get.GetCubeData().id, 1 - UserArtikulController.Get.GetCubesCount());
                var ui = OpenCatch(2);
                CreaturesHost.Flick(ui.handler.gameObject, 460);
                UnityHost.Frames(300);

                // One miss leaves RangeCoef at 0.95, compared to three decimals.
                Assert.Equal(0.95f, ui.RangeCoef, 3);
                // With no cubes left, the throw area's collider is disabled, so Physics.RaycastAll
                // no longer finds it.
                Assert.False(ui.handler.GetCollider.enabled);
                // From there the ads button opens the shop.
                ui.OnAds();
                Assert.True(ShopWindow.Get.IsShow);
            }
            finally
            {
                mon.catchChance = chance;
                mon.escapeChance = escape;
            }
        }

        [Fact]
        public void ThrowQuality_TheCircleAtReleasePicksTheModifierThatRaisesTheChance()
        {
            CreaturesHost.Start();
            CatchChanceModifierStorageData.Get.InitData(new Dictionary<int, CatchChanceModifierData>
            {
                { 1, new CatchChanceModifierData { id = 1, chance = 10, text = "nice", scaleMin = 61, scaleMax = 100 } },
                { 2, new CatchChanceModifierData { id = 2, chance = 20, text = "great", scaleMin = 31, scaleMax = 60 } },
                { 3, new CatchChanceModifierData { id = 3, chance = 30, text = "excellent", scaleMin = 0, scaleMax = 30 } },
                { 4, new CatchChanceModifierData { id = 4, chance = 15, text = "curve", scaleMin = 0, scaleMax = 100, rotate = true } },
            });
            var ui = OpenCatch(1);
            // The private catchChance field is read by reflection. If it is renamed, GetField
            // gives null and the test throws.
            var chance = typeof(UICatch).GetField("catchChance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var start = ui.GreenCircleCT.localScale;
            int baseChance = (int)ArtikulController.Get.GetPixelMonDataByArtikulId(1).catchChance;
            Vector3 center;
            // The first call only finds the target's centre, so the throws below can aim straight
            // at it.
            ui.CheckPokeballAim(new Vector3(0, -100, 0), false, out center);
            var onTarget = center;

            // Taking the circle's scale as a percentage of its start scale, half gives 50, inside
            // great's 31 to 60 band (+20). A fifth gives 20, inside excellent's 0 to 30 band
            // (+30). Each band shows its own label.
            foreach (var band in new[] { new { scale = 0.5f, label = ui.greatThrowTxt, bonus = 20 }, new { scale = 0.2f, label = ui.perfectThrowTxt, bonus = 30 } })
            {
                ui.GreenCircleCT.localScale = start * band.scale;
                Assert.True(ui.CheckPokeballAim(onTarget, false, out center));
                Assert.True(band.label.gameObject.activeSelf);
                Assert.Equal(baseChance + band.bonus, chance.GetValue(ui));
            }
            // A curved throw takes the rotate modifier's 15 instead of the circle's 30, although
            // the circle is still at a fifth.
            Assert.True(ui.CheckPokeballAim(onTarget, true, out center));
            Assert.True(ui.curvedThrowTxt.gameObject.activeSelf);
            Assert.Equal(baseChance + 15, chance.GetValue(ui));

            // Aiming 10 units below the target misses. The call returns false and the chance falls
            // to 0.
            Assert.False(ui.CheckPokeballAim(onTarget + new Vector3(0, -10, 0), false, out center));
            Assert.Equal(0, chance.GetValue(ui));
        }

        [Fact]
        public void Circle_ClockwiseAndCounterClockwiseAreToldApart_ASlowOneIsDropped()
        {
            // Only the host is set up, on temporary folders; this test needs no data set or user.
            UnityHost.Init(Path.Combine(Path.GetTempPath(), "creatures-tests"), Path.GetTempPath());
            var handler = new GameObject("handler").AddComponent<DragDropHandler>();
            // Builds 17 points on a circle of radius 100, turning by π/7 per point, so 16 steps
            // cover 16π/7, a little over one turn. Their times are spread evenly from 0 to the
            // given seconds. A positive sign turns counterclockwise.
            Func<float, float, CircleChecker.Result> circle = (sign, seconds) =>
            {
                handler.Positions.Clear();
                for (int i = 0; i <= 16; i++)
                {
                    float a = sign * i * Mathf.PI / 7f;
                    handler.Positions.Add(new DragDropHandler.PosTimePair(new Vector3(Mathf.Cos(a), Mathf.Sin(a)) * 100f, i * seconds / 16f, 0f));
                }
                float angle, distance;
                return new CircleChecker().Check(out angle, out distance);
            };

            // A circle drawn in 0.5 s counts in either direction. The same circle over 2 s comes
            // back as DELETE.
            Assert.Equal(CircleChecker.Result.CIRCLE_COUNTERCLOCKWISE, circle(1f, 0.5f));
            Assert.Equal(CircleChecker.Result.CIRCLE_CLOCKWISE, circle(-1f, 0.5f));
            Assert.Equal(CircleChecker.Result.DELETE, circle(1f, 2f));
            // Removing 9 of the 17 points leaves 8 points, spanning 7 steps or π, half a turn,
            // which is not a circle.
            handler.Positions.RemoveRange(8, 9);
            float an, d;
            Assert.Equal(CircleChecker.Result.FALSE, new CircleChecker().Check(out an, out d));
        }

        [Fact]
        public void Escape_AfterAFailedRollTheCreatureRunsAndTheMapReturns()
        {
            CreaturesHost.Start();
            UserController.Get.SetFirstInitSpawn();
            var mon = ArtikulController.Get.GetPixelMonDataByArtikulId(3);
            float chance = mon.catchChance;
            int escape = mon.escapeChance;
            mon.catchChance = -1000;
            mon.escapeChance = 100;
            try
            {
                var ui = OpenCatch(3);
                CreaturesHost.Flick(ui.handler.gameObject, 460);
                UnityHost.Frames(300);

                Assert.True(MapScreen.Get.IsActive);
                Assert.Null(UICatch.Get);
                Assert.Equal(0, UserArtikulController.Get.GetUserArtikulCount(3));
            }
            finally
            {
                mon.catchChance = chance;
                mon.escapeChance = escape;
            }
        }

        #endregion

        #region Issue 11: the gold bars

        /// <summary>
        /// The item id of the common pick; NoPick uses it to take away every pick.
        /// </summary>
        const int Pick = 300;

        static MiniGameData Game(int strikes)
        {
            // Three bars numbered 3, 2 and 1, each breaking after exactly the given number of
            // strikes, because min and max durability are equal. Each bar gives bonus 7, and a win
            // gives bonus 6.
            var game = new MiniGameData { id = 500, prefab = "GoldBars", winBonusId = 6 };
            for (int i = 3; i >= 1; i--)
                game.bars.Add(new GoldBarData { num = i, durabilityMin = strikes, durabilityMax = strikes, bonusId = 7 });
            return game;
        }

        [Fact]
        public void GoldBars_StrikesBreakEveryBarThenTheWinOpensTheResult()
        {
            CreaturesHost.Start();
            int coins = UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS);
            GameGoldBarScreen.Get.Show(new UIGoldBarParameters { miniGame = Game(2) });
            UnityHost.Frames(2);

            // Three bars of two strikes each need six strikes. The frames after each strike let it
            // play out before the next.
            for (int i = 0; i < 6; i++)
            {
                UIGoldBar.Get.OnPickClick();
                UnityHost.Frames(3);
            }
            // The extra frames let the last bar break and the result window open.
            UnityHost.Frames(30);

            var result = GoldBarResultWindow.Get;
            Assert.NotNull(result);
            Assert.Equal("+3", result.results2[0].count.text); // a lure from each of the three bars
            Assert.Equal(101, result.results2[0].artikulId);
            // Only the first slot is used, since all three bars give the same item.
            Assert.Equal(new[] { true, false }, result.results2.Take(2).Select(r => r.gameObject.activeSelf));
            Assert.Equal(coins + 50, UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS)); // the win bonus
            result.OnCompleteClick();
            Assert.True(MapScreen.Get.IsActive);
        }

        [Fact]
        public void Pick_EachStrikeSpendsDurabilityAndTheWornPickIsRemoved()
        {
            CreaturesHost.Start();
            // A new user starts with two common picks.
            Assert.Equal(2, UserPickController.Get.GetCommonPickCount);
            GameGoldBarScreen.Get.Show(new UIGoldBarParameters { miniGame = Game(99) });
            UnityHost.Frames(1);

            // Bars of 99 strikes never break here, so only the pick wears down.
            for (int i = 0; i < 9; i++)
                UIGoldBar.Get.OnPickClick();
            // A fresh pick shows 10 below, so nine strikes leave the current pick with 1.
            Assert.Equal(2, UserPickController.Get.GetCommonPickCount);
            Assert.Equal(1, UserPickController.Get.GetCommonPickLastDurability);

            // The tenth strike wears the pick out. It is removed, and the next pick starts at 10.
            UIGoldBar.Get.OnPickClick();
            Assert.Equal(1, UserPickController.Get.GetCommonPickCount);
            Assert.Equal(10, UserPickController.Get.GetCommonPickLastDurability);
        }

        [Fact]
        public void Bar_BreaksOnItsLastStrikeAndDropsItsBonus()
        {
            CreaturesHost.Start();
            GameGoldBarScreen.Get.Show(new UIGoldBarParameters { miniGame = Game(9) });
            UnityHost.Frames(1);
            // Each call counts again, since Find is lazy.
            Func<int> bars = () => CreaturesHost.Find<GoldCube>().Count();
            int lures = UserArtikulController.Get.GetUserArtikulCount(101);

            // All eight strikes hit the same bar, leaving it one strike short of its nine.
            for (int i = 0; i < 8; i++)
                UIGoldBar.Get.OnPickClick();
            UnityHost.Frames(1);
            Assert.Equal(3, bars());
            // The strike before the last shows the deepest of the seven cracks; the others are whole.
            Assert.Equal(new[] { "Cracks_0", "Cracks_0", "Cracks_7" },
                CreaturesHost.Find<GoldCube>().Select(c => c.GetComponent<MeshRenderer>().material.name).OrderBy(n => n));
            // The ninth strike breaks that bar, which drops its bonus: one lure, item 101.
            UIGoldBar.Get.OnPickClick();
            UnityHost.Frames(1);
            Assert.Equal(2, bars());
            Assert.Equal(lures + 1, UserArtikulController.Get.GetUserArtikulCount(101));
        }

        [Fact]
        public void NoPick_TheShopOpensAtThePicks()
        {
            CreaturesHost.Start();
            // Adding minus the current count leaves no common picks.
            UserArtikulController.Get.AddUserArtikulByArtikulId(Pick, -UserPickController.Get.GetCommonPickCount);
            GameGoldBarScreen.Get.Show(new UIGoldBarParameters { miniGame = Game(2) });
            UnityHost.Frames(1);

            // Without a pick, the no-pick button is shown; it leads to the shop.
            Assert.True(UIGoldBar.Get.ButtonNoPick.activeSelf);
            UIGoldBar.Get.OnNoPickBtnClick();
            UnityHost.Frames(2);
            Assert.True(ShopWindow.Get.IsShow);
        }

        [Fact]
        public void Result_FillsItemAndMoneySlotsAndHidesTheRest()
        {
            CreaturesHost.Start();
            // The money entry is keyed by the negated MoneyType value, and its artikulId keeps
            // that negative key.
            var drop = new Dictionary<int, int> { { 101, 2 }, { -(int)MoneyType.MONEY_TYPE_COINS, 15 } };
            GoldBarResultWindow.Show(new GoldBarResultWindowParameters(BonusController.Get.ProcessBonus(7), drop));
            var window = GoldBarResultWindow.Get;

            Assert.Equal(new[] { "+2", "+15" }, window.results2.Take(2).Select(r => r.count.text));
            Assert.Equal(new[] { 101, -(int)MoneyType.MONEY_TYPE_COINS }, window.results2.Take(2).Select(r => r.artikulId));
            // Only the two filled slots stay active.
            Assert.Equal(2, window.results2.Count(r => r.gameObject.activeSelf));
            // The positioner lays out only the two active slots.
            Assert.Equal(2, window.resultContainer2.GetComponent<ObjectHorizontalPositioner>().objects.Length);
            // Bonus 7's own list shows one item, and its second slot is hidden.
            Assert.Equal("+1", window.results[0].count.text);
            Assert.False(window.results[1].gameObject.activeSelf);
        }

        #endregion
    }
}
