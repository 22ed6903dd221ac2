using System.Collections.Generic;

namespace engine.unity
{
    /// <summary>
    /// Windows waiting to be shown, first in first out.
    /// </summary>
    public class WindowQueue
    {
        /// <summary>
        /// New: shown at once, over any open window. Queue: waits until no window is shown.
        /// </summary>
        public enum Type
        {
            New,
            Queue
        }

        private readonly List<BaseGameWindow> _windows = new List<BaseGameWindow>();

        public void Add(BaseGameWindow window)
        {
            _windows.Add(window);
        }

        public bool Remove(BaseGameWindow window)
        {
            return _windows.Remove(window);
        }

        /// <summary>
        /// Takes the oldest waiting window that still exists, or null.
        /// </summary>
        public BaseGameWindow Next()
        {
            while (_windows.Count > 0)
            {
                BaseGameWindow window = _windows[0];
                _windows.RemoveAt(0);
                if (window != null)
                    return window;
            }
            return null;
        }
    }
}
