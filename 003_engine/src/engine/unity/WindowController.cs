using System;
using System.Collections.Generic;
using engine.events;

namespace engine.unity
{
    /// <summary>
    /// Counts the shown windows, holds the ones waiting in the queue, and keeps the game context
    /// (map or fight) that windows can wait for. Its own events are typed by EventType or GameEvent.
    /// </summary>
    public class WindowController : BaseEvent
    {
        #region Singletone
        private WindowController() { }
        private static WindowController _instance = null;
        public static WindowController Get
        {
            get
            {
                return _instance ?? (_instance = new WindowController());
            }
        }
        #endregion

        #region EventSystem
        public enum GameEvent
        {
            IN_MAP,
            IN_FIGHT,
            UNUSED
        }

        public enum EventType
        {
            SHOW_FIRST_WINDOW
        }
        #endregion

        #region Fields
        private readonly List<BaseGameWindow> _shownWindows = new List<BaseGameWindow>();
        private readonly WindowQueue _queue = new WindowQueue();
        private GameEvent _currentGameEvent = GameEvent.UNUSED;
        #endregion

        #region Properties
        /// <summary>
        /// Windows destroyed without Hide (their GameObject is gone) are not counted.
        /// </summary>
        public int ShowWindowsCount
        {
            get
            {
                _shownWindows.RemoveAll(window => window == null);
                return _shownWindows.Count;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Enters a game context and runs what waits for it.
        /// </summary>
        public void DispatchEvent(GameEvent gameEvent)
        {
            _currentGameEvent = gameEvent;
            Dispatch(gameEvent);
        }

        /// <summary>
        /// Runs the action now when the context is UNUSED or current, else once the context is
        /// entered.
        /// </summary>
        public void RunIn(GameEvent gameEvent, Action action)
        {
            if (gameEvent == GameEvent.UNUSED || gameEvent == _currentGameEvent)
            {
                action();
                return;
            }

            Action once = null;
            once = () =>
            {
                Unsubscribe(once, gameEvent);
                action();
            };
            Subscribe(once, gameEvent);
        }
        #endregion

        #region Windows
        internal void Show(BaseGameWindow window)
        {
            if (window.Params.queueType == WindowQueue.Type.Queue && ShowWindowsCount > 0)
            {
                window.gameObject.SetActive(false);
                _queue.Add(window);
                return;
            }
            window.Open();
        }

        internal void OnOpen(BaseGameWindow window)
        {
            _shownWindows.Add(window);
            if (ShowWindowsCount == 1)
                Dispatch(EventType.SHOW_FIRST_WINDOW);
        }

        internal void OnClose(BaseGameWindow window)
        {
            _shownWindows.Remove(window);
        }

        internal bool RemoveFromQueue(BaseGameWindow window)
        {
            return _queue.Remove(window);
        }

        /// <summary>
        /// Once no window is shown, the oldest queued window opens.
        /// </summary>
        internal void ShowNextQueued()
        {
            if (ShowWindowsCount > 0)
                return;
            BaseGameWindow next = _queue.Next();
            if (next != null)
                next.Open();
        }
        #endregion
    }
}
