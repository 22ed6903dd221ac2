/*
 * Drives screens and windows directly, without booting the app: the constructor only starts
 * UnityHost with a temp folder and the resources. OnWindow records each window event as "type
 * open" or "type close", and tests subscribe it with BaseGameWindowType.None around the actions
 * they check, unsubscribing in finally. Message builds a message-only MessageWindowParams where
 * just the text, OK callback and showing context vary. The tests cover counting and hiding
 * windows, screen release before the next screen's Init, message callbacks, message queuing,
 * context-bound messages and the loading window's progress labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using engine.events;
using engine.unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Screens and windows (engine.unity) driven through frames of the Unity stand-in.</summary>
    [Collection("Unity")]
    public class UiFrameworkTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test starts with an empty list.
        /// </summary>
        readonly List<string> _events = new List<string>();

        public UiFrameworkTests()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
            UnityHost.Init(Path.Combine(Path.GetTempPath(), "ui-tests"), Path.Combine(root, "003_engine", "Resources"));
        }

        void OnWindow(GameWindowEventArg arg) { _events.Add(arg.WindowType + (arg.IsOpen ? " open" : " close")); }

        /// <summary>
        /// showIn defaults to UNUSED, which the tests use for messages shown at once. The other
        /// arguments are fixed.
        /// </summary>
        static MessageWindowParams Message(string text, Action onOk, WindowController.GameEvent showIn = WindowController.GameEvent.UNUSED)
        {
            return new MessageWindowParams(text, "title", string.Empty, onOk, "OK", null, "CANCEL",
                MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE, KeyCode.None, showIn, -1);
        }

        [Fact]
        public void WindowIsShownCountedAndHidden()
        {
            int firstWindow = 0;
            Action onFirst = () => firstWindow++;
            // Counts SHOW_FIRST_WINDOW events raised while the windows open.
            WindowController.Get.Subscribe<WindowController.EventType>(onFirst, WindowController.EventType.SHOW_FIRST_WINDOW);
            BaseGameWindow.Subscribe(BaseGameWindowType.None, OnWindow);
            try
            {
                int before = WindowController.Get.ShowWindowsCount;
                RatingWindow.Show();
                LeaguesWindow.Show();
                Assert.True(RatingWindow.IsShowWindow && LeaguesWindow.IsShowWindow);
                Assert.Equal(before + 2, WindowController.Get.ShowWindowsCount);
                // The event is expected once only when the count started at 0, and not at all if
                // windows were already open.
                Assert.Equal(before == 0 ? 1 : 0, firstWindow);

                GameObject ratingObject = RatingWindow.Get.gameObject;
                RatingWindow.HideWindow();
                // The frame lets the hidden window's object be destroyed. UnityEngine.Object's ==
                // then reports it as null.
                UnityHost.Frame();
                Assert.Null(RatingWindow.Get);
                Assert.True(ratingObject == null);
                Assert.Equal(before + 1, WindowController.Get.ShowWindowsCount);
                LeaguesWindow.HideWindow();
                // RatingWindow reports itself as GWT_RATING_TASK_REWARD, while LeaguesWindow
                // reports by its class name.
                Assert.Equal(new[] { "GWT_RATING_TASK_REWARD open", "LeaguesWindow open", "GWT_RATING_TASK_REWARD close", "LeaguesWindow close" }, _events);
            }
            finally
            {
                WindowController.Get.Unsubscribe<WindowController.EventType>(onFirst, WindowController.EventType.SHOW_FIRST_WINDOW);
                BaseGameWindow.Unsubscribe(BaseGameWindowType.None, OnWindow);
            }
        }

        [Fact]
        public void ScreenIsReleasedBeforeTheNextOneInits()
        {
            InitScreen.Get.Show();
            PersScreen.Get.Show();
            // The pers screen shows the nick window, and the loading window is not up.
            Assert.True(NickInputWindow.Get.IsShow);
            Assert.False(LoadingWindow.IsShowWindow);

            BaseGameWindow.Subscribe(BaseGameWindowType.None, OnWindow);
            // Subscribed only around the switch, so only events caused by it are recorded.
            try { InitScreen.Get.Show(); }
            finally { BaseGameWindow.Unsubscribe(BaseGameWindowType.None, OnWindow); }

            // PersScreen's Release hides the nick window before InitScreen's Init shows the loading one.
            Assert.Equal(new[] { "NickInputWindow close", "LoadingWindow open" }, _events);
            Assert.False(PersScreen.Get.IsActive);
            Assert.True(InitScreen.Get.IsActive);
            // The new screen is active and the old one is not.
            Assert.Same(InitScreen.Get, ScreenController.Get.ActiveScreen);
        }

        [Fact]
        public void MessageOkHidesTheWindowAndCallsBack()
        {
            int calls = 0;
            MessageWindow.Show(Message("hello", () => calls++));
            MessageWindow window = MessageWindow.Get;
            Assert.Equal("hello", window.textLabel.text);

            // The second click finds the window already hidden, and the callback still counts one.
            window.okButton.SendMessage("OnClick");
            window.okButton.SendMessage("OnClick");
            Assert.Equal(1, calls);
            // The bool cast uses UnityEngine.Object's conversion, which is false for a null or
            // destroyed object.
            Assert.False((bool)MessageWindow.Get);
        }

        [Fact]
        public void QueuedMessageWaitsUntilTheShownOneCloses()
        {
            MessageWindow.Show(Message("first", null));
            // Shown while "first" is up, the second message waits in a queue.
            MessageWindow.Show(Message("second", null));
            MessageWindow first = MessageWindow.Get;
            Assert.Equal("first", first.textLabel.text);

            first.okButton.SendMessage("OnClick");
            // OK on the first message brings up the queued one in a different window instance,
            // already active.
            Assert.NotSame(first, MessageWindow.Get);
            Assert.Equal("second", MessageWindow.Get.textLabel.text);
            Assert.True(MessageWindow.Get.gameObject.activeSelf);
            MessageWindow.Get.Hide();
        }

        [Fact]
        public void MessageForAnotherContextWaitsForIt()
        {
            // The context is set to IN_FIGHT, so a message meant for IN_MAP is held.
            WindowController.Get.DispatchEvent(WindowController.GameEvent.IN_FIGHT);
            MessageWindow.Show(Message("later", null, WindowController.GameEvent.IN_MAP));
            Assert.False((bool)MessageWindow.Get);

            WindowController.Get.DispatchEvent(WindowController.GameEvent.IN_MAP);
            Assert.Equal("later", MessageWindow.Get.textLabel.text);
            MessageWindow.Get.Hide();
        }

        [Fact]
        public void LoadingWindowFollowsTheProgress()
        {
            LoadingWindow.Show(null);
            // CacheEvent is a shared instance that is filled and dispatched. A value of 45.5 shows
            // as "45%", so the fraction is dropped rather than rounded.
            LoadingProgressEventArgs.CacheEvent.progress = 45.5f;
            LoadingProgressEventArgs.CacheEvent.message = "Create Storages";
            LoadingProgressEvent.GlobalDispatch(LoadingProgressEventArgs.CacheEvent);

            Assert.Equal("45%", LoadingWindow.Get.progressLabel.text);
            Assert.Equal("Create Storages", LoadingWindow.Get.messageLabel.text);
            LoadingWindow.HideWindow();
            Assert.False(LoadingWindow.IsShowWindow);
        }
    }
}
