/*
 * Identifies one event subscription by a random Guid and unsubscribes it when disposed. Two
 * instances are equal only when their Guids match, and the hash code comes from the Guid, so the
 * class works as a dictionary or set key. Dispose calls the unsubscribe callback once and then
 * drops it, so a second Dispose does nothing.
 */
using System;

namespace engine.events
{
    public class SubscriptionUID : IDisposable, IEquatable<SubscriptionUID>
    {
        private readonly Guid _uid;

        private Action<SubscriptionUID> _unsubscribeAction;

        public SubscriptionUID(Action<SubscriptionUID> unsubscribeAction)
        {
            _unsubscribeAction = unsubscribeAction;
            _uid = Guid.NewGuid();
        }

        public bool Equals(SubscriptionUID other)
        {
            if (other == null)
                return false;

            return Equals(_uid, other._uid);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            return Equals(obj as SubscriptionUID);
        }

        public override int GetHashCode()
        {
            return _uid.GetHashCode();
        }

        public virtual void Dispose()
        {
            if (_unsubscribeAction != null)
            {
                _unsubscribeAction(this);
                _unsubscribeAction = null;
            }

            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }
}
