using UnityEngine;

namespace engine.input
{
    /// <summary>
    /// One axis value, written by input widgets and read by the processes; the value is the input
    /// times the sensitivity.
    /// </summary>
    public class VirtualInputAxis
    {
        #region Fields
        private bool _hasPosition;
        private Vector3 _lastPosition;
        #endregion

        public VirtualInputAxis(int id)
        {
            Id = id;
        }

        #region Properties
        public int Id { get; private set; }
        public float AxisValue { get; private set; }
        #endregion

        #region Public methods
        public void Update(float value)
        {
            AxisValue = value;
        }

        public void Update(float value, float sens)
        {
            AxisValue = value * sens;
        }

        /// <summary>
        /// The move of the pointer since the last call along x, in screen widths; 0 on the first
        /// call after a Reset.
        /// </summary>
        public void Update(Vector3 pos, float sens)
        {
            AxisValue = _hasPosition ? (pos.x - _lastPosition.x) / Screen.width * sens : 0f;
            _lastPosition = pos;
            _hasPosition = true;
        }

        public void Update(float value, Vector3 pos, float sens)
        {
            AxisValue = value * sens;
            _lastPosition = pos;
            _hasPosition = true;
        }

        public void Reset()
        {
            AxisValue = 0f;
            _hasPosition = false;
        }
        #endregion
    }
}
