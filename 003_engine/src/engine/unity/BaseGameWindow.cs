/*
 * Declares the window types, show options and an open/close event, plus the base class for popup
 * windows run by WindowController. InternalShow stores the show parameters and passes the window
 * to the controller, which calls Open now or later; Open marks the window shown and raises the
 * open event. Closing goes through OnHide, which tells the controller, raises the close event,
 * destroys the object and lets the controller show the next queued window.
 */
using System;
using engine.events;
using UnityEngine;

namespace engine.unity
{
    public enum BaseGameWindowType
    {
        None,
        UI_DECK,
        GWT_POKEMON_EVOLUTION,
        GWT_RATING_TASK_REWARD,
        GoldBarResultWindow,
        IncubatorActionWindow,
        IncubatorWindow,
        InventoryWindow,
        LeaguesWindow,
        MenuWindow,
        LureHelper,
        TutorialHelper,
        WindowLoginReward,
        WindowPortalsCommon,
        WindowRouletteCommon,
        WindowStoryCommon,
        WindowTutorial,
        MessageWindow,
        LoadingWindow,
        NickInputWindow,
        BankWindow,
        BannerWindow,
        CatchResultWindow,
        ChoosePixelmonWindow,
        FightWindow,
        PokemonInfoWindow,
        ProfileWindow,
        SearchEnemyWindow,
        SettingsWindow,
        ShopWindow
    }

    /// <summary>
    /// As with screens, Inherited = false leaves an untagged subclass with WindowType None.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class GameWindowParamsAttribute : Attribute
    {
        public BaseGameWindowType WindowType { get; private set; }

        public GameWindowParamsAttribute(BaseGameWindowType windowType)
        {
            WindowType = windowType;
        }
    }

    /// <summary>
    /// How a window is shown; set by its Show before InternalShow.
    /// </summary>
    public class WindowParams
    {
        public bool needFader;
        public bool allowTouchOutside;
        public bool isModal;
        /// <summary>
        /// The queue mode used when nothing else is set.
        /// </summary>
        public WindowQueue.Type queueType = WindowQueue.Type.New;
    }

    public class GameWindowEventArg
    {
        public bool IsOpen { get; private set; }
        public BaseGameWindowType WindowType { get; private set; }

        public GameWindowEventArg(BaseGameWindowType windowType, bool isOpen)
        {
            WindowType = windowType;
            IsOpen = isOpen;
        }
    }

    /// <summary>
    /// A popup window. InternalShow opens it (or queues it, see WindowQueue), which calls OnShow;
    /// Hide calls OnHide, whose base closes the window and destroys its GameObject.
    /// </summary>
    public abstract class BaseGameWindow : BaseWindow
    {
        #region EventSystem
        // Subscribers of None hear every window open and close.
        private static readonly BaseEvent<GameWindowEventArg> Dispatcher = new BaseEvent<GameWindowEventArg>();

        public static void Subscribe(BaseGameWindowType windowType, Action<GameWindowEventArg> action)
        {
            if (Dispatcher.Contains(action, windowType))
                return;

            Dispatcher.Subscribe(action, windowType);
        }

        public static void Unsubscribe(BaseGameWindowType windowType, Action<GameWindowEventArg> action)
        {
            if (!Dispatcher.Contains(action, windowType))
                return;

            Dispatcher.Unsubscribe(action, windowType);
        }

        private static void Dispatch(GameWindowEventArg arg)
        {
            // None listeners get each event once, after the listeners of the specific type; a
            // window without the attribute reaches only the None listeners.
            if (arg.WindowType != BaseGameWindowType.None)
                Dispatcher.Dispatch(arg, arg.WindowType);
            Dispatcher.Dispatch(arg, BaseGameWindowType.None);
        }
        #endregion

        #region Fields
        /// <summary>
        /// One instance per window; Params always returns this same object, so callers change it in
        /// place.
        /// </summary>
        private readonly WindowParams _params = new WindowParams();
        #endregion

        #region Properties
        public WindowParams Params
        {
            get { return _params; }
        }

        public WindowShowParameters ShowParams { get; private set; }

        public bool IsShow { get; private set; }

        public BaseGameWindowType WindowType
        {
            get
            {
                var attribute = (GameWindowParamsAttribute)Attribute.GetCustomAttribute(GetType(), typeof(GameWindowParamsAttribute));
                return attribute != null ? attribute.WindowType : BaseGameWindowType.None;
            }
        }
        #endregion

        #region Public methods
        public void InternalShow(WindowShowParameters showParams)
        {
            // Stored before the controller call so the parameters are in place whenever the window
            // opens, whether at once or later from the queue.
            ShowParams = showParams;
            WindowController.Get.Show(this);
        }

        /// <summary>
        /// A shown window is closed; one still waiting in the queue is dropped.
        /// </summary>
        public void Hide()
        {
            // A window that is neither shown nor queued is left alone: nothing is destroyed and no
            // event is raised.
            if (IsShow)
            {
                OnHide();
                return;
            }

            if (WindowController.Get.RemoveFromQueue(this))
                Destroy(gameObject);
        }

        public virtual void OnShow()
        {
        }

        /// <summary>
        /// Overrides must call this base, or the window stays registered and its object stays
        /// alive. Unity's Destroy takes effect at the end of the frame, so ShowNextQueued runs
        /// while this object still exists. ShowParams is already cleared, so code after the base
        /// call sees null.
        /// </summary>
        public virtual void OnHide()
        {
            IsShow = false;
            ShowParams = null;
            WindowController.Get.OnClose(this);
            Dispatch(new GameWindowEventArg(WindowType, false));
            Destroy(gameObject);
            WindowController.Get.ShowNextQueued();
        }
        #endregion

        #region Unity
        /// <summary>
        /// Empty so subclasses can override it; Unity calls Update only while the window's object
        /// is active and the component is enabled.
        /// </summary>
        protected virtual void Update()
        {
        }
        #endregion

        internal void Open()
        {
            // The object is activated before IsShow and OnShow, so OnShow runs with the window
            // active and IsShow already true. The open event fires last, after OnShow's own setup.
            gameObject.SetActive(true);
            IsShow = true;
            WindowController.Get.OnOpen(this);
            OnShow();
            Dispatch(new GameWindowEventArg(WindowType, true));
        }
    }
}
