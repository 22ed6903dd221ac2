using engine.input;
using UnityEngine;

namespace engine.controllers.movement
{
    /// <summary>
    /// Walks the player by the joystick, relative to where the camera looks, and reports when the
    /// player starts or stops moving (by either the joystick or the GPS).
    /// </summary>
    public class MovingOnMapProcess : BaseProcess
    {
        /// <summary>
        /// Map units a second at the joystick's full tilt.
        /// </summary>
        public const float Speed = 10f;

        private Vector3 _lastPosition;

        public override void Start()
        {
            _lastPosition = _data.fpController.CachedTransform.position;
        }

        public override void Update()
        {
            Transform player = _data.fpController.CachedTransform;
            float horizontal = VirtualInputController.GetAxis(KeyInput.Horizontal);
            float vertical = VirtualInputController.GetAxis(KeyInput.Vertical);
            if (!_data.isInputBlockProcess && (horizontal != 0f || vertical != 0f))
            {
                _data.SetTypeMoving(ProcessSharedData.TypeMoving.Joystick);
                PlayerCameraController camera = _data.fpController.playerComponents.PlayerCameraController;
                float yaw = camera != null ? camera.CurrentCompassRotation : 0f;
                Vector3 direction = Quaternion.Euler(0f, yaw, 0f) * new Vector3(horizontal, 0f, vertical);
                player.position += direction * Speed * Time.deltaTime;
                player.rotation = Quaternion.LookRotation(direction);
            }

            var state = (player.position - _lastPosition).sqrMagnitude > 0.0001f
                ? ProcessSharedData.MovingState.Moving
                : ProcessSharedData.MovingState.Stay;
            _lastPosition = player.position;
            if (state != _data.currentMovingState)
            {
                _data.currentMovingState = state;
                _data.OnChangeMovingState(state);
            }
        }
    }
}
