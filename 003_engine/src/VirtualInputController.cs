using System.Collections.Generic;

namespace engine.input
{
    /// <summary>
    /// The registry of virtual axes and buttons by id. Registering an id that is already there gives
    /// the registered one, so every widget with that key shares it.
    /// </summary>
    public static class VirtualInputController
    {
        #region Fields
        private static readonly Dictionary<int, VirtualInputAxis> _axes = new Dictionary<int, VirtualInputAxis>();
        private static readonly Dictionary<int, VirtualInputButton> _buttons = new Dictionary<int, VirtualInputButton>();
        #endregion

        #region Public methods
        public static VirtualInputAxis RegisterVirtualAxis(VirtualInputAxis axis)
        {
            VirtualInputAxis registered;
            if (_axes.TryGetValue(axis.Id, out registered))
                return registered;
            _axes[axis.Id] = axis;
            return axis;
        }

        public static VirtualInputButton RegisterVirtualButton(VirtualInputButton button)
        {
            VirtualInputButton registered;
            if (_buttons.TryGetValue(button.Id, out registered))
                return registered;
            _buttons[button.Id] = button;
            return button;
        }

        /// <summary>
        /// The value of the axis; 0 when nothing registered it.
        /// </summary>
        public static float GetAxis(KeyInput key)
        {
            VirtualInputAxis axis;
            return _axes.TryGetValue((int)key, out axis) ? axis.AxisValue : 0f;
        }
        #endregion
    }
}
