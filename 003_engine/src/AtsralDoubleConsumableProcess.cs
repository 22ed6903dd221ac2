using UnityEngine;

namespace engine.controllers.movement
{
    /// <summary>
    /// The astral double: the body stays behind as the double figure and follows the GPS, while the
    /// player walks free by the joystick. After LifeTime seconds it reports OnAtsralDoubleComplete;
    /// when removed, the player is back at the body.
    /// </summary>
    public class AtsralDoubleConsumableProcess : BaseProcess
    {
        public const float LifeTime = 300f;

        private PlayerContentController _content;
        private float _startTime;
        private bool _completed;

        public override void Init(ProcessSharedData data)
        {
            base.Init(data);
            _content = data.fpController.playerComponents.AnimatorController;
            _content.CreateAtsralDoube();
            data.PlayerTransformForGPS = _content.AtsralDouble;
            data.SetTypeMoving(ProcessSharedData.TypeMoving.Joystick);
            _startTime = Time.time;
        }

        public override void Update()
        {
            if (_completed || Time.time - _startTime < LifeTime)
                return;
            _completed = true;
            _data.OnAtsralDoubleComplete();
        }

        public override void Destroy()
        {
            Transform player = _data.fpController.CachedTransform;
            if (_content.AtsralDouble != null)
                player.position = _content.AtsralDouble.position;
            _content.DestroyAtsralDouble();
            _data.PlayerTransformForGPS = player;
            _data.SetTypeMoving(ProcessSharedData.TypeMoving.GPS);
        }
    }
}
