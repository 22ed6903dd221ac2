using ActionStreetMap.Core;
using UnityEngine;

namespace engine.controllers.movement
{
    /// <summary>
    /// Takes each new device position through the filter (rawMovement) and walks the GPS-driven
    /// transform (the player, or its astral double's body) to that place on the map, once the map
    /// has its origin. The first position is taken at once; a new position gives the GPS back the
    /// player after the joystick.
    /// </summary>
    public class GPSInputProcess : BaseProcess
    {
        /// <summary>
        /// Least walking speed, map units a second; farther targets are reached faster.
        /// </summary>
        public const float Speed = 5f;

        private double _lastTimestamp = double.MinValue;
        private bool _hasTarget;
        private Vector3 _target;
        private bool _isMapReady;

        public override void Init(ProcessSharedData data)
        {
            base.Init(data);
            ASMController.Subscribe(ASMController.EventType.RELATIVE_POINT_INITED, OnRelativePointInited);
        }

        public override void Start()
        {
            Input.location.Start();
        }

        public override void Destroy()
        {
            ASMController.Unsubscribe(ASMController.EventType.RELATIVE_POINT_INITED, OnRelativePointInited);
        }

        private void OnRelativePointInited(BaseASMEventData args)
        {
            _isMapReady = true;
        }

        public override void Update()
        {
            if (!_isMapReady || Input.location.status != LocationServiceStatus.Running)
                return;

            Transform walker = _data.PlayerTransformForGPS;
            LocationInfo fix = Input.location.lastData;
            if (fix.timestamp != _lastTimestamp)
            {
                _lastTimestamp = fix.timestamp;
                _data.rawMovement.Process(fix.latitude, fix.longitude, fix.horizontalAccuracy);
                MapPoint point = ASMController.Get.GetMapByGeoPosition(new GeoCoordinate(_data.rawMovement.Latitude, _data.rawMovement.Longitude));
                _target = new Vector3(point.X, walker.position.y, point.Y);
                if (!_hasTarget)
                {
                    walker.position = _target;
                    _data.isBlockAsmUpdateMapByFirstLoading = false;
                }
                _hasTarget = true;
                // A double's body follows the device while the player keeps the joystick.
                if (walker == _data.fpController.CachedTransform)
                    _data.SetTypeMoving(ProcessSharedData.TypeMoving.GPS);
            }

            // The joystick keeps the player until the next position; a double's body always follows.
            if (!_hasTarget || (_data.currentTypeMoving != ProcessSharedData.TypeMoving.GPS && walker == _data.fpController.CachedTransform))
                return;

            Vector3 way = _target - walker.position;
            way.y = 0f;
            float distance = way.magnitude;
            if (distance < 0.01f)
                return;
            walker.position += way * (Mathf.Min(distance, Mathf.Max(Speed, distance * 2f) * Time.deltaTime) / distance);
            walker.rotation = Quaternion.LookRotation(way);
        }
    }
}
