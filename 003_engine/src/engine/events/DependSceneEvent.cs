using System;
using System.Collections.Generic;

namespace engine.events
{
    /// <summary>
    /// Collects UIDs and disposes all of them at the next ChangeSceneUnityEvent dispatch. A UID
    /// added after that lives until the following scene change.
    /// </summary>
    public class DependSceneSubscriptions
    {
        private List<SubscriptionUID> _listSubscriptions = new List<SubscriptionUID>();

        public DependSceneSubscriptions()
        {
            // This handler is never put in the list itself, so it stays subscribed. Through it,
            // the event keeps this instance reachable.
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
            _listSubscriptions.Clear();
        }
    }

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
