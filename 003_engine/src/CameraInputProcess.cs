using engine.input;

namespace engine.controllers.movement
{
    /// <summary>
    /// A horizontal drag turns the camera (and stops it following the compass), unless the joystick
    /// walks the player (the drag is then the joystick's); a pinch zooms it,
    /// fingers apart bringing it closer. Keeps the player's place on the screen (in the scaled
    /// space around the centre that the camera's double tap uses).
    /// </summary>
    public class CameraInputProcess : BaseProcess
    {
        /// <summary>
        /// Degrees of turn for a drag across the whole screen width.
        /// </summary>
        public const float DegreesPerScreen = 180f;

        public override void Update()
        {
            PlayerCameraController camera = _data.fpController.playerComponents.PlayerCameraController;
            if (camera == null || camera.PlayerCamera == null)
                return;
            _data.playerScreenPosition = camera.PlayerCamera.WorldToScreenPoint(_data.fpController.CachedTransform.position) * _data.screenAspect - _data.centerScreen;
            if (_data.isInputBlockProcess)
                return;

            float rotate = VirtualInputController.GetAxis(KeyInput.DeltaRotateX);
            if (rotate != 0f && _data.currentTypeMoving != ProcessSharedData.TypeMoving.Joystick)
            {
                _data.fpController.autoRotate = false;
                _data.autoRotate = false;
                camera.Rotation(0f, rotate * DegreesPerScreen);
            }

            float zoom = VirtualInputController.GetAxis(KeyInput.DeltaZoomCamera);
            if (zoom != 0f)
                camera.Zoom(-zoom);
        }
    }
}
