using UnityEngine;

namespace engine.events
{
    /// <summary>
    /// A request to the player camera to change its state (align on north, behind the player or on a
    /// target) at a screen or world position.
    /// </summary>
    public class ChangePlayerCameraStateEvent : DependSceneEvent<ChangePlayerCameraStateEvent, ChangePlayerCameraStateEventArgs>
    { }

    public class ChangePlayerCameraStateEventArgs
    {
        /// <summary>
        /// One reused instance: a sender fills it and dispatches at once.
        /// </summary>
        public static readonly ChangePlayerCameraStateEventArgs CacheEvent = new ChangePlayerCameraStateEventArgs();

        public PlayerCameraController.State needState;
        public Vector3 position;
    }
}
