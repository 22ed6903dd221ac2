/*
 * Keeps the subscriptions for one event in two stores. A flat list holds subscribers that every
 * dispatch reaches, and a map from an event-type key to subscribers holds those that only a
 * dispatch with that key reaches. Subscribe stamps each subscription with a new SubscriptionUID
 * built around this object's Unsubscribe, and Unsubscribe, Contains and UnsubscribeAll later match
 * on that uid with ==. Dispatching first builds a private list of callbacks under a lock, pruning
 * subscriptions whose GetAction returns null, and then invokes them after the lock is released.
 * The list and the map each serve as their own lock, and the methods here take them one at a time,
 * list before map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace engine.events
{
    public abstract class AbstractEvent
    {
        #region static

        /// <summary>
        /// Chooses where a subscriber runs; BaseEvent maps each option to a different subscription
        /// class.
        /// </summary>
        public enum ThreadOption
        {
            Self,
            UI,
            Background
        }

        #endregion

        #region fields

        /// <summary>
        /// Untyped subscribers, reached by Dispatch and also by every DispatchOfType; the list
        /// object is also the lock that guards it.
        /// </summary>
        private readonly List<ISubscriptionEvent> _subscriptions = new List<ISubscriptionEvent>();
        /// <summary>
        /// Keys are boxed event-type values, so they compare with the value's Equals; two boxed
        /// equal enum values land in the same list.
        /// </summary>
        private readonly Dictionary<object, List<ISubscriptionEvent>> _subscriptionsMap = new Dictionary<object, List<ISubscriptionEvent>>();

        #endregion

        #region constructor

        protected AbstractEvent() { }

        #endregion

        #region properties

        /// <summary>
        /// Returns the live collection, not a copy, so derived classes can search it and lock on
        /// the same object these methods lock on.
        /// </summary>
        public List<ISubscriptionEvent> Subscriptions
        {
            get { return _subscriptions; }
        }

        public Dictionary<object, List<ISubscriptionEvent>> SubscriptionsMap
        {
            get { return _subscriptionsMap; }
        }

        #endregion

        #region public methods

        /// <summary>
        ///     подписка
        /// </summary>
        /// <param name="subscription"></param>
        protected virtual SubscriptionUID Subscribe(ISubscriptionEvent subscription)
        {
            // Each call creates a fresh uid bound to this event's Unsubscribe; subscribing the
            // same object twice adds it twice and overwrites its uid.
            subscription.SubscriptionUID = new SubscriptionUID(Unsubscribe);
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }
            return subscription.SubscriptionUID;
        }

        /// <summary>
        ///     подписка на определенный тип ивента
        /// </summary>
        /// <param name="subscription"></param>
        /// <param name="typeEvent"></param>
        /// <returns>Если null подписка не удалась!</returns>
        protected virtual SubscriptionUID Subscribe<TypeEvent>(ISubscriptionEvent subscription, TypeEvent typeEvent)
        {
            // Returns null without touching the map when either argument is null.
            if (subscription == null || typeEvent == null)
                return null;
            subscription.SubscriptionUID = new SubscriptionUID(Unsubscribe);
            lock (_subscriptionsMap)
            {
                // The first subscriber for a key creates that key's list.
                if (!_subscriptionsMap.ContainsKey(typeEvent))
                {
                    _subscriptionsMap.Add(typeEvent, new List<ISubscriptionEvent>());
                }
                _subscriptionsMap[typeEvent].Add(subscription);
            }
            return subscription.SubscriptionUID;
        }

        protected virtual void Dispatch(params object[] arguments)
        {
            // Iterates a snapshot, so a handler that subscribes or unsubscribes while running
            // changes the stores, not the list being looped.
            var actions = GetActions();
            foreach (var action in actions)
            {
                // Subscribers run newest first because GetActions walks the list backwards; an
                // exception from one handler propagates and the remaining ones are not called.
                action(arguments);
            }
        }

        protected virtual void DispatchOfType<EventTypes>(EventTypes typeEvent, params object[] arguments)
        {
            // The result also contains the untyped subscribers, not only those under typeEvent.
            var actions = GetActions(typeEvent);
            foreach (var action in actions)
            {
                action(arguments);
            }
        }

        /// <summary>
        ///     отписка
        /// </summary>
        /// <param name="uid"></param>
        public virtual void Unsubscribe(SubscriptionUID uid)
        {
            lock (_subscriptions)
            {
                // Removes at most one entry with this uid from the flat list.
                var result = _subscriptions.FirstOrDefault(evnt => evnt.SubscriptionUID == uid);
                if (result != null)
                {
                    _subscriptions.Remove(result);
                }
            }
            // Scans every key's list, because the uid does not record which key it was filed
            // under.
            lock (_subscriptionsMap)
            {
                foreach (var key in _subscriptionsMap.Keys)
                {
                    var list = _subscriptionsMap[key];
                    var result = list.FirstOrDefault(evnt => evnt.SubscriptionUID == uid);

                    if (result != null)
                    {
                        list.Remove(result);
                        if (list.Count == 0)
                        {
                            list.Clear();
                            // Removing a key while enumerating Keys would make the next MoveNext
                            // throw, so the loop has to stop right here.
                            _subscriptionsMap.Remove(key);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     отписка всех подписок
        /// </summary>
        public virtual void UnsubscribeAll()
        {
            lock (_subscriptions)
            {
                if (_subscriptions.Count != 0)
                {
                    // Disposes over a copy so that anything a uid's Dispose does to the live list
                    // cannot disturb the loop; the list is cleared afterwards either way.
                    var subscriptions = new ISubscriptionEvent[_subscriptions.Count];
                    _subscriptions.CopyTo(subscriptions);
                    for (var i = 0; i < subscriptions.Count(); i++)
                    {
                        subscriptions[i].SubscriptionUID.Dispose();
                    }
                    _subscriptions.Clear();
                }
            }
            lock (_subscriptionsMap)
            {
                // The map is enumerated through a copy for the same reason, although the per-key
                // lists are shared with the original.
                var map = new Dictionary<object, List<ISubscriptionEvent>>(_subscriptionsMap);
                var enumerator = (System.Collections.IDictionaryEnumerator)map.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var list = enumerator.Value as List<ISubscriptionEvent>;
                    for (var i = 0; i < list.Count; i++)
                    {
                        list[i].SubscriptionUID.Dispose();
                    }
                    list.Clear();
                }
                _subscriptionsMap.Clear();
            }
        }

        /// <summary>
        /// Checks only the untyped list, so a uid filed under a key gives false here.
        /// </summary>
        public virtual bool Contains(SubscriptionUID uid)
        {
            lock (_subscriptions)
            {
                var result = _subscriptions.FirstOrDefault(evnt => evnt.SubscriptionUID == uid);
                return result != null;
            }
        }

        /// <summary>
        /// Checks only the list under typeEvent, so a missing key gives false.
        /// </summary>
        public virtual bool Contains(SubscriptionUID uid, object typeEvent)
        {
            lock (_subscriptionsMap)
            {
                if (!_subscriptionsMap.ContainsKey(typeEvent))
                    return false;
                var result = _subscriptionsMap[typeEvent].FirstOrDefault(evnt => evnt.SubscriptionUID == uid);
                return result != null;
            }
        }

        #endregion

        #region private methods

        private List<Action<object[]>> GetActions()
        {
            var resultList = new List<Action<object[]>>();
            lock (_subscriptions)
            {
                // Walks backwards so RemoveAt(i) does not shift entries not yet visited. For
                // example, [A, dead, C] yields [C, A] and leaves [A, C].
                for (var i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    var action = _subscriptions[i].GetAction();
                    // A null action marks a subscription that was built with a null action or
                    // filter, and such a subscription is pruned here.
                    if (action == null)
                    {
                        _subscriptions.RemoveAt(i);
                    }
                    else
                    {
                        resultList.Add(action);
                    }
                }
            }
            return resultList;
        }

        private List<Action<object[]>> GetActions<EventType>(EventType typeEvent)
        {
            // Starts with the untyped callbacks. With one untyped subscriber U and keyed
            // subscribers X then Y, the call order is U, Y, X.
            var resultList = GetActions();
            lock (_subscriptionsMap)
            {
                List<ISubscriptionEvent> list = null;
                if (_subscriptionsMap.TryGetValue(typeEvent, out list))
                {
                    for (var i = list.Count - 1; i >= 0; i--)
                    {
                        var action = list[i].GetAction();
                        if (action == null)
                        {
                            // Applies the same pruning to this key's list; a list emptied here
                            // keeps its key.
                            list.RemoveAt(i);
                        }
                        else
                        {
                            resultList.Add(action);
                        }
                    }
                }
            }
            return resultList;
        }

        #endregion
    }
}
