/*
 * Defines the screen types and a screen-change event keyed by type. A screen class names its type
 * with ScreenParamsAttribute, which is read by reflection every time ScreenType is asked.
 * Listeners register per type, and Dispatch, callable only inside the engine assembly, notifies
 * that type's listeners and then the None listeners.
 */
using System;
using engine.events;

namespace engine.unity
{
    public enum BaseGameScreenType
    {
        None,
        InitScreen,
        MapScreen,
        Deck,
        FIGHT,
        KILLCAM_RACE,
        PersScreen,
        UI_GOLDBAR,
        UI_CATCH
    }

    /// <summary>
    /// Inherited = false means a subclass of a tagged screen does not take its parent's type: it
    /// reports None unless it is tagged itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ScreenParamsAttribute : Attribute
    {
        public BaseGameScreenType ScreenType { get; private set; }

        public ScreenParamsAttribute(BaseGameScreenType screenType)
        {
            ScreenType = screenType;
        }
    }

    /// <summary>
    /// A full-scene UI state. ScreenController releases the active screen and inits the next one.
    /// </summary>
    public abstract class BaseGameScreen
    {
        #region EventSystem
        // Subscribers of None hear every screen change.
        private static readonly BaseEvent Dispatcher = new BaseEvent();

        public static void Subscribe(BaseGameScreenType screenType, Action action)
        {
            if (Dispatcher.Contains(action, screenType))
                return;

            Dispatcher.Subscribe(action, screenType);
        }

        public static void Unsubscribe(BaseGameScreenType screenType, Action action)
        {
            if (!Dispatcher.Contains(action, screenType))
                return;

            Dispatcher.Unsubscribe(action, screenType);
        }

        internal static void Dispatch(BaseGameScreenType screenType)
        {
            // Skipping None here keeps the catch-all listeners from running twice when None itself
            // is dispatched.
            if (screenType != BaseGameScreenType.None)
                Dispatcher.Dispatch(screenType);
            Dispatcher.Dispatch(BaseGameScreenType.None);
        }
        #endregion

        #region Properties
        public bool IsActive { get; internal set; }

        public BaseGameScreenType ScreenType
        {
            get
            {
                var attribute = (ScreenParamsAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ScreenParamsAttribute));
                return attribute != null ? attribute.ScreenType : BaseGameScreenType.None;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Overrides must call this base, or IsActive stays false.
        /// </summary>
        public virtual void Init()
        {
            IsActive = true;
        }

        public abstract void Release();
        #endregion
    }
}
