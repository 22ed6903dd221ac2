/*
 * Typed front ends over AbstractEvent: the generic class passes one argument of type ArgumentEvent
 * to each subscriber, and the non-generic class passes none. The Subscribe overloads funnel into
 * one that replaces a missing filter with an always-true filter and picks a subscription class
 * from the ThreadOption before handing it to the base store. Keyed overloads always use Self and
 * take no filter. Dispatch packs the argument into an object array for the base, and each
 * subscription unpacks it again. Unsubscribe and Contains here match by delegate instead of by
 * uid, and they lock the same list and map objects that the base class locks.
 */
using System;
using System.Linq;

namespace engine.events
{
    public class BaseEvent<ArgumentEvent> : AbstractEvent
    {
        #region constructor

        public BaseEvent() { }

        #endregion

        #region public methods

        public SubscriptionUID Subscribe(Action<ArgumentEvent> action)
        {
            // By default the subscriber runs inline (Self) and has no filter.
            return Subscribe(action, ThreadOption.Self);
        }

        public SubscriptionUID Subscribe(Action<ArgumentEvent> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, null);
        }

        public SubscriptionUID Subscribe(Action<ArgumentEvent> action, Func<ArgumentEvent, bool> filter)
        {
            return Subscribe(action, ThreadOption.Self, filter);
        }

        public SubscriptionUID Subscribe(Action<ArgumentEvent> action, ThreadOption threadOption,
                                         Func<ArgumentEvent, bool> filter)
        {
            // A null filter would leave the subscription without an action, because its
            // constructor sets nothing unless both values are non-null, and the base would prune
            // it on the first dispatch. An always-true filter is substituted to prevent this.
            filter = filter != null ? filter : argument => true;
            var subscription = GetSubscription(action, filter, threadOption);
            return Subscribe(subscription);
        }

        public SubscriptionUID Subscribe<TypeEvent>(Action<ArgumentEvent> action, TypeEvent eventType)
        {
            // Keyed subscriptions cannot take a filter or a thread option, so they always run
            // inline.
            var subscription = GetSubscription(action, argument => true, ThreadOption.Self);
            // Returns null when eventType is null, as the base method does.
            return Subscribe<TypeEvent>(subscription, eventType);
        }

        public virtual void Dispatch(ArgumentEvent argument)
        {
            // The array is passed as the params array itself, so the base sees arguments = {
            // argument } and each subscription reads index 0.
            base.Dispatch(new object[] { argument });
        }

        public virtual void Dispatch<TypeEvent>(ArgumentEvent argument, TypeEvent typeEvent)
        {
            // Untyped subscribers receive this argument as well, not only those under typeEvent.
            base.DispatchOfType<TypeEvent>(typeEvent, argument);
        }

        public virtual void Unsubscribe(Action<ArgumentEvent> subscriber)
        {
            // Delegates compare with ==, meaning the same target and method, so a newly created
            // delegate for the same instance method still matches. Only the first match is removed
            // from the untyped list.
            lock (Subscriptions)
            {
                // The cast holds for entries made by GetSubscription, since all three kinds are
                // assigned to a SubscriptionEvent<ArgumentEvent> variable there.
                var subscription = Subscriptions.Cast<SubscriptionEvent<ArgumentEvent>>()
                    .FirstOrDefault(evnt => evnt.Action == subscriber);
                if (subscription != null)
                {
                    Subscriptions.Remove(subscription);
                }
            }

            var map = SubscriptionsMap;
            if (map != null)
            {
                lock (map)
                {
                    // Keys whose lists become empty are collected here and removed after the loop,
                    // because changing the dictionary while enumerating Keys would throw.
                    var keysToRemove = new System.Collections.Generic.List<object>();

                    // Every key is checked, and at most one match is removed per key.
                    foreach (var key in map.Keys)
                    {
                        var list = map[key];
                        var subscription = list.Cast<SubscriptionEvent<ArgumentEvent>>()
                            .FirstOrDefault(evnt => evnt.Action == subscriber);
                        if (subscription != null)
                        {
                            list.Remove(subscription);
                            if (list.Count == 0)
                            {
                                list.Clear();
                                keysToRemove.Add(key);
                            }
                        }
                    }

                    foreach (var key in keysToRemove)
                    {
                        map.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Touches only the list under typeEvent; the same delegate subscribed without a key stays
        /// subscribed.
        /// </summary>
        public virtual void Unsubscribe<TypeEvent>(Action<ArgumentEvent> subscriber, TypeEvent typeEvent)
        {
            var map = SubscriptionsMap;
            if (map != null)
            {
                lock (map)
                {
                    // An unknown key is a no-op.
                    if (!map.ContainsKey(typeEvent))
                        return;
                    var list = map[typeEvent];
                    var subscription = list.Cast<SubscriptionEvent<ArgumentEvent>>()
                                           .FirstOrDefault(evnt => evnt.Action == subscriber);
                    if (subscription != null)
                    {
                        list.Remove(subscription);
                        // Drops the key once its list is empty.
                        if (list.Count == 0)
                        {
                            list.Clear();
                            map.Remove(typeEvent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True if the delegate appears in the untyped list or under any key; the map is searched
        /// only when the untyped list has no match.
        /// </summary>
        public virtual bool Contains(Action<ArgumentEvent> subscriber)
        {
            ISubscriptionEvent subscription;
            lock (Subscriptions)
            {
                subscription = Subscriptions.Cast<SubscriptionEvent<ArgumentEvent>>()
                    .FirstOrDefault(evnt => evnt.Action == subscriber);
            }
            if (subscription == null)
            {
                var map = SubscriptionsMap;
                if (map != null)
                {
                    lock (map)
                    {
                        foreach (var key in map.Keys)
                        {
                            var list = map[key];
                            subscription = list.Cast<SubscriptionEvent<ArgumentEvent>>()
                                               .FirstOrDefault(evnt => evnt.Action == subscriber);
                            if (subscription != null)
                                break;
                        }
                    }
                }
            }
            return subscription != null;
        }

        /// <summary>
        /// A match in the untyped list makes this true whatever typeEvent is; otherwise only the
        /// list under typeEvent is searched.
        /// </summary>
        public virtual bool Contains<TypeEvent>(Action<ArgumentEvent> subscriber, TypeEvent typeEvent)
        {
            ISubscriptionEvent subscription;
            lock (Subscriptions)
            {
                subscription = Subscriptions.Cast<SubscriptionEvent<ArgumentEvent>>()
                                            .FirstOrDefault(evnt => evnt.Action == subscriber);
            }
            if (subscription == null)
            {
                var map = SubscriptionsMap;
                if (map != null)
                {
                    lock (map)
                    {
                        System.Collections.Generic.List<ISubscriptionEvent> list;
                        if (map.TryGetValue(typeEvent, out list))
                        {
                            subscription = list.Cast<SubscriptionEvent<ArgumentEvent>>()
                                               .FirstOrDefault(evnt => evnt.Action == subscriber);
                        }
                    }
                }
            }
            return subscription != null;
        }

        #endregion

        #region private methods

        private SubscriptionEvent<ArgumentEvent> GetSubscription(Action<ArgumentEvent> action,
                                                                 Func<ArgumentEvent, bool> filter,
                                                                 ThreadOption threadOption)
        {
            SubscriptionEvent<ArgumentEvent> subscription = null;
            // Values outside the three options fall to default and get an inline subscription.
            switch (threadOption)
            {
                case ThreadOption.Self:
                    subscription = new SubscriptionEvent<ArgumentEvent>(action, filter);
                    break;
                case ThreadOption.UI:
                    subscription = new MainThreadSubscriptionEvent<ArgumentEvent>(action, filter);
                    break;
                case ThreadOption.Background:
                    subscription = new BackgroundThreadSubscriptionEvent<ArgumentEvent>(action, filter);
                    break;
                default:
                    subscription = new SubscriptionEvent<ArgumentEvent>(action, filter);
                    break;
            }
            return subscription;
        }

        #endregion
    }

    /// <summary>
    /// Argument-less counterpart; its subscriptions are SubscriptionEvent, whose callbacks ignore
    /// the object array that dispatch passes.
    /// </summary>
    public class BaseEvent : AbstractEvent
    {
        #region constructor

        public BaseEvent() { }
        #endregion

        #region public methods

        public SubscriptionUID Subscribe(Action action)
        {
            return Subscribe(action, ThreadOption.Self);
        }

        public SubscriptionUID Subscribe(Action action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, null);
        }

        public SubscriptionUID Subscribe(Action action, Func<bool> filter)
        {
            return Subscribe(action, ThreadOption.Self, filter);
        }

        public SubscriptionUID Subscribe(Action action, ThreadOption threadOption, Func<bool> filter)
        {
            // Same always-true substitution as the generic class, for the same reason: a null
            // filter would make the subscription inert and it would be pruned.
            filter = filter != null ? filter : () => true;
            var subscription = GetSubscription(action, filter, threadOption);
            return Subscribe(subscription);
        }

        public SubscriptionUID Subscribe<TypeEvent>(Action action, TypeEvent eventType)
        {
            var subscription = GetSubscription(action, () => true, ThreadOption.Self);
            // Binds to the base's protected Subscribe<TypeEvent>, because a SubscriptionEvent is
            // not an Action and so fits none of this class's overloads.
            return Subscribe(subscription, eventType);
        }

        public virtual void Dispatch()
        {
            // The base receives an empty arguments array.
            base.Dispatch();
        }

        public virtual void Dispatch<TypeEvent>(TypeEvent typeEvent)
        {
            // Untyped subscribers are reached as well.
            base.DispatchOfType(typeEvent);
        }

        /// <summary>
        /// Matches the same way as the generic Unsubscribe: by delegate ==, first match in the
        /// untyped list, first match per key, with emptied keys removed after the loop.
        /// </summary>
        public virtual void Unsubscribe(Action subscriber)
        {
            lock (Subscriptions)
            {
                // The cast holds because GetSubscription assigns all three kinds to a
                // SubscriptionEvent variable.
                var subscription = Subscriptions.Cast<SubscriptionEvent>()
                    .FirstOrDefault(evnt => evnt.Action == subscriber);
                if (subscription != null)
                {
                    Subscriptions.Remove(subscription);
                }
            }

            var map = SubscriptionsMap;
            if (map != null)
            {
                lock (map)
                {
                    var keysToRemove = new System.Collections.Generic.List<object>();

                    foreach (var key in map.Keys)
                    {
                        var list = map[key];
                        var subscription = list.Cast<SubscriptionEvent>()
                            .FirstOrDefault(evnt => evnt.Action == subscriber);
                        if (subscription != null)
                        {
                            list.Remove(subscription);
                            if (list.Count == 0)
                            {
                                list.Clear();
                                keysToRemove.Add(key);
                            }
                        }
                    }

                    foreach (var key in keysToRemove)
                    {
                        map.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Searches only the list under typeEvent; a same-delegate untyped subscription is left in
        /// place.
        /// </summary>
        public virtual void Unsubscribe<TypeEvent>(Action subscriber, TypeEvent typeEvent)
        {
            var map = SubscriptionsMap;
            if (map != null)
            {
                lock (map)
                {
                    if (!map.ContainsKey(typeEvent))
                        return;
                    var list = map[typeEvent];
                    var subscription = list.Cast<SubscriptionEvent>()
                                           .FirstOrDefault(evnt => evnt.Action == subscriber);
                    if (subscription != null)
                    {
                        list.Remove(subscription);
                        if (list.Count == 0)
                        {
                            list.Clear();
                            map.Remove(typeEvent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True if the delegate is subscribed untyped or under any key.
        /// </summary>
        public virtual bool Contains(Action subscriber)
        {
            ISubscriptionEvent subscription;
            lock (Subscriptions)
            {
                subscription = Subscriptions.Cast<SubscriptionEvent>()
                    .FirstOrDefault(evnt => evnt.Action == subscriber);
            }
            if (subscription == null)
            {
                var map = SubscriptionsMap;
                if (map != null)
                {
                    lock (map)
                    {
                        foreach (var key in map.Keys)
                        {
                            var list = map[key];
                            subscription = list.Cast<SubscriptionEvent>()
                                               .FirstOrDefault(evnt => evnt.Action == subscriber);
                            if (subscription != null)
                                break;
                        }
                    }
                }
            }
            return subscription != null;
        }

        /// <summary>
        /// As in the generic class, an untyped subscription alone makes this true for any
        /// typeEvent.
        /// </summary>
        public virtual bool Contains<TypeEvent>(Action subscriber, TypeEvent typeEvent)
        {
            ISubscriptionEvent subscription;
            lock (Subscriptions)
            {
                subscription = Subscriptions.Cast<SubscriptionEvent>()
                    .FirstOrDefault(evnt => evnt.Action == subscriber);
            }
            if (subscription == null)
            {
                var map = SubscriptionsMap;
                if (map != null)
                {
                    lock (map)
                    {
                        System.Collections.Generic.List<ISubscriptionEvent> list;
                        if (map.TryGetValue(typeEvent, out list))
                        {
                            subscription = list.Cast<SubscriptionEvent>()
                                               .FirstOrDefault(evnt => evnt.Action == subscriber);
                        }
                    }
                }
            }
            return subscription != null;
        }

        #endregion

        #region private methods

        private SubscriptionEvent GetSubscription(Action action,
                                                   Func<bool> filter,
                                                   ThreadOption threadOption)
        {
            SubscriptionEvent subscription = null;
            // Unknown ThreadOption values get an inline subscription through the default branch.
            switch (threadOption)
            {
                case ThreadOption.Self:
                    subscription = new SubscriptionEvent(action, filter);
                    break;
                case ThreadOption.UI:
                    subscription = new MainThreadSubscriptionEvent(action, filter);
                    break;
                case ThreadOption.Background:
                    subscription = new BackgroundThreadSubscriptionEvent(action, filter);
                    break;
                default:
                    subscription = new SubscriptionEvent(action, filter);
                    break;
            }
            return subscription;
        }

        #endregion
    }
}
