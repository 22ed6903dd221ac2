/*
 * Tracks one finger at a time. A touch that begins while it is the only touch is recorded with its
 * position and time. If that finger ends within MaxTapTime seconds and MaxTapMove pixels of its
 * start and input is not blocked, TapAt casts a ray through the player camera and calls
 * OnClickPointProcess on the closest MapGamePoint hit.
 */
using System.Linq;
using UnityEngine;

namespace engine.controllers.movement
{
    /// <summary>
    /// A tap on the map (one finger, put down and lifted soon, nearly in place) goes to the nearest
    /// map point under it through the player camera: its OnClickPointProcess.
    /// </summary>
    public class PlayerTouchesMapProcess : BaseProcess
    {
        /// <summary>
        /// Measured in screen pixels: a finger that moved 15 px still counts as a tap, while one
        /// that moved 25 px does not.
        /// </summary>
        public const float MaxTapMove = 20f;
        public const float MaxTapTime = 0.5f;

        private int _fingerId = -1;
        private Vector2 _startPosition;
        private float _startTime;

        public override void Update()
        {
            // Resets when no finger is down, so a touch whose end was never seen cannot keep the
            // tracker busy.
            if (Input.touchCount == 0)
                _fingerId = -1;

            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && _fingerId == -1 && Input.touchCount == 1)
                {
                    _fingerId = touch.fingerId;
                    _startPosition = touch.position;
                    _startTime = Time.time;
                }
                else if (touch.fingerId == _fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
                {
                    // Cleared on both Ended and Canceled, but only Ended can produce a tap.
                    _fingerId = -1;
                    if (touch.phase == TouchPhase.Ended && !_data.isInputBlockProcess
                        && (touch.position - _startPosition).magnitude <= MaxTapMove && Time.time - _startTime <= MaxTapTime)
                        TapAt(touch.position);
                }
            }
        }

        private void TapAt(Vector2 screenPosition)
        {
            PlayerCameraController camera = _data.fpController.playerComponents.PlayerCameraController;
            if (camera == null || camera.PlayerCamera == null)
                return;
            Camera view = camera.PlayerCamera;
            // Casts against all layers (~0) out to the far clip plane. Sorting by distance and
            // taking the first hit with a MapGamePoint on it or a parent lets a point be tapped
            // even when nearer colliders without one lie in front of it.
            MapGamePoint point = Physics.RaycastAll(view.ScreenPointToRay(screenPosition), view.farClipPlane, ~0)
                .OrderBy(hit => hit.distance)
                .Select(hit => hit.collider.GetComponentInParent<MapGamePoint>())
                .FirstOrDefault(p => p != null);
            if (point != null)
                point.OnClickPointProcess();
        }
    }
}
