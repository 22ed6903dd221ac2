using UnityEngine;

namespace engine.controllers.movement
{
    /// <summary>
    /// The device's heading for the camera to follow, and whether it follows it (the compass
    /// button turns following on, a drag turns it off).
    /// </summary>
    public class CompassInputProcess : BaseProcess
    {
        public override void Start()
        {
            Input.compass.enabled = true;
        }

        public override void Update()
        {
            _data.compassHeading = _data.fpController.compassHeading = Input.compass.trueHeading;
            _data.autoRotate = _data.fpController.autoRotate;
        }
    }
}
