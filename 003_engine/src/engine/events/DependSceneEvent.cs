/*
 * Ties global event subscriptions to the life of a scene. Each DependSceneEvent type reaches its
 * single shared instance through EventManager. Unless told otherwise, GlobalSubscribe records the
 * returned uid in a per-type DependSceneSubscriptions, which subscribes itself to
 * ChangeSceneUnityEvent when created and disposes every recorded uid when that event is
 * dispatched.
 */
using System;
using System.Collections.Generic;

namespace engine.events
{
    public class DependSceneSubscriptions
    {
        /// <summary>
        /// Holds the uids to dispose and empty on each ChangeSceneUnityEvent dispatch.
        /// </summary>
        private List<SubscriptionUID> _listSubscriptions = new List<SubscriptionUID>();

        public DependSceneSubscriptions()
        {
            // Subscribed directly instead of through GlobalSubscribe, so this handler is never
            // recorded and survives scene changes.
            EventManager.Get.GetEvent<ChangeSceneUnityEvent>().Subscribe(ClearOnSceneChange);
        }

        public void AddSubscriptionUID(SubscriptionUID uid)
        {
            _listSubscriptions.Add(uid);
        }

        private void ClearOnSceneChange()
        {
            for (int i = 0; i < _listSubscriptions.Count; i++)
            {
                _listSubscriptions[i].Dispose();
            }
            // Emptied after disposal so the next scene starts with no recorded uids.
            _listSubscriptions.Clear();
        }
    }

    /// <summary>
    /// An argument-less event with one shared instance (EventManager). Its global subscriptions are
    /// dropped on the next scene change unless subscribed with dependScene = false.
    /// </summary>
    public class DependSceneEvent<T> : BaseEvent where T : DependSceneEvent<T>, new()
    {
        #region static

        /// <summary>
        /// A static field in a generic class exists once per closed type, so each T has its own
        /// collector, created lazily on the first scene-dependent subscribe.
        /// </summary>
        private static DependSceneSubscriptions _sceneSubscriptions;

        public static SubscriptionUID GlobalSubscribe(Action action, bool dependScene = true)
        {
            var uid = EventManager.Get.GetEvent<T>().Subscribe(action);
            // With dependScene false, the uid is returned but not recorded, and the subscription
            // lasts until it is removed explicitly.
            if (dependScene)
                (_sceneSubscriptions ?? (_sceneSubscriptions = new DependSceneSubscriptions())).AddSubscriptionUID(uid);
            return uid;
        }

        public static void GlobalUnsubscribe(Action action)
        {
            EventManager.Get.GetEvent<T>().Unsubscribe(action);
        }

        public static new bool Contains(Action action)
        {
            // The cast makes the call bind to BaseEvent's instance Contains instead of this static
            // method, which hides it.
            return ((BaseEvent)EventManager.Get.GetEvent<T>()).Contains(action);
        }

        public static void GlobalDispatch()
        {
            EventManager.Get.GetEvent<T>().Dispatch();
        }

        #endregion
    }

    /// <summary>
    /// The same with one argument.
    /// </summary>
    public class DependSceneEvent<T, TArg> : BaseEvent<TArg> where T : DependSceneEvent<T, TArg>, new()
    {
        #region static

        private static DependSceneSubscriptions _sceneSubscriptions;

        /// <summary>
        /// Works like the argument-less version; this class has no static Contains.
        /// </summary>
        public static SubscriptionUID GlobalSubscribe(Action<TArg> action, bool dependScene = true)
        {
            var uid = EventManager.Get.GetEvent<T>().Subscribe(action);
            if (dependScene)
                (_sceneSubscriptions ?? (_sceneSubscriptions = new DependSceneSubscriptions())).AddSubscriptionUID(uid);
            return uid;
        }

        public static void GlobalUnsubscribe(Action<TArg> action)
        {
            EventManager.Get.GetEvent<T>().Unsubscribe(action);
        }

        public static void GlobalDispatch(TArg argument)
        {
            EventManager.Get.GetEvent<T>().Dispatch(argument);
        }

        #endregion
    }

    /// <summary>
    /// Each event class below reaches its own shared instance and its own scene collector through
    /// the Global* methods.
    /// </summary>
    public class ApplicationQuitUnityEvent : DependSceneEvent<ApplicationQuitUnityEvent>
    { }

    public class ApplicationPauseUnityEvent : DependSceneEvent<ApplicationPauseUnityEvent, bool>
    { }

    public class ApplicationFocusUnityEvent : DependSceneEvent<ApplicationFocusUnityEvent, bool>
    { }

    public class ChangeSceneUnityEvent : DependSceneEvent<ChangeSceneUnityEvent>
    { }

    public class MainUpdate : DependSceneEvent<MainUpdate>
    { }

    public class MainUpdateOneSecond : DependSceneEvent<MainUpdateOneSecond>
    { }

    public class ReloadGameEvent : DependSceneEvent<ReloadGameEvent>
    {}
}
