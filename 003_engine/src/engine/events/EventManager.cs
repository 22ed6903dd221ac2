/*
 * Holds one instance per event type: GetEvent creates it on the first request for that type and
 * stores it in a dictionary keyed by Type, and the static Get property creates the single manager
 * lazily.
 */
using System;
using System.Collections.Generic;

namespace engine.events
{
    public class EventManager
    {
        #region fields

        private readonly Dictionary<Type, AbstractEvent> _events = new Dictionary<Type, AbstractEvent>();

        #endregion

        #region constructor

        private EventManager()
        {
            
        }

        #endregion

        #region private methods

        private static EventManager _instance = null;

        #endregion

        #region public methods

        public static EventManager Get
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EventManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Lookup and creation happen together under the dictionary lock, so concurrent first calls
        /// for one type get the same instance.
        /// </summary>
        public T GetEvent<T>() where T : AbstractEvent, new()
        {
            lock (_events)
            {
                var key = typeof (T);
                AbstractEvent result;
                if (!_events.TryGetValue(key, out result))
                {                    
                    var newEvent = new T();
                    _events[key] = newEvent;
                    return newEvent;
                }
                // Keys are always typeof(T) of the stored instance, so the as-cast matches.
                return result as T;
            }
        }

        #endregion
    }
}
