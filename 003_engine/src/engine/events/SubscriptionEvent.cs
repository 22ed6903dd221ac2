/*
 * Wraps a subscriber and its filter into an Action<object[]> that AbstractEvent can call without
 * knowing the argument type. GetAction returns null when the subscription holds no action, and the
 * owning event treats that as a reason to drop it. The returned callback checks the filter and
 * then calls the virtual InvokeAction, which the main-thread subclasses override to hand the call
 * to UnityThreadHelper.Dispatcher instead of calling it inline.
 */
using System;

namespace engine.events
{
    public interface ISubscriptionEvent
    {
        SubscriptionUID SubscriptionUID { get; set; }

        Action<object[]> GetAction();
    }

    public class SubscriptionEvent<ArgumentEvent> : ISubscriptionEvent
    {
        public SubscriptionEvent(Action<ArgumentEvent> action, Func<ArgumentEvent, bool> filter)
        {
            // If either value is null, neither property is set, so GetAction returns null and the
            // owning event drops this subscription on its next dispatch.
            if (action == null || filter == null)
                return;

            Action = action;
            Filter = filter;
        }

        public Action<ArgumentEvent> Action { get; private set; }

        public Func<ArgumentEvent, bool> Filter { get; private set; }

        public SubscriptionUID SubscriptionUID { get; set; }

        public virtual Action<object[]> GetAction()
        {
            if (Action == null || Filter == null)
                return null;
            return arguments =>
                       {
                           ArgumentEvent argument = default(ArgumentEvent);
                           // A missing, empty or null first argument yields
                           // default(ArgumentEvent). For example, BaseEvent<int>.Dispatch(5)
                           // arrives as {5} and is unboxed to 5.
                           if (arguments != null && arguments.Length > 0 && arguments[0] != null)
                           {
                               argument = (ArgumentEvent) arguments[0];
                           }
                           // The filter sees the same argument; when it returns false, the
                           // subscriber is skipped for this dispatch only.
                           if (Filter(argument))
                           {
                               InvokeAction(Action, argument);
                           }
                       };
        }

        public virtual void InvokeAction(Action<ArgumentEvent> action, ArgumentEvent argument)
        {
            if (action == null)
                return;
            action(argument);
        }
    }

    public class SubscriptionEvent : ISubscriptionEvent
    {
        public SubscriptionEvent(Action action, Func<bool> filter)
        {
            if (action == null || filter == null)
                return;

            Action = action;
            Filter = filter;
        }

        public Action Action { get; private set; }

        public Func<bool> Filter { get; private set; }

        public SubscriptionUID SubscriptionUID { get; set; }

        public virtual Action<object[]> GetAction()
        {
            if (Action == null || Filter == null)
                return null;
            // The arguments array is ignored, since these subscribers take no argument.
            return arguments =>
            {
                if (Filter())
                {
                    InvokeAction(Action);
                }
            };
        }

        public virtual void InvokeAction(Action action)
        {
            if (action == null)
                return;
            action();
        }
    }

    public sealed class MainThreadSubscriptionEvent<ArgumentEvent> : SubscriptionEvent<ArgumentEvent>
    {
        public MainThreadSubscriptionEvent(Action<ArgumentEvent> action, Func<ArgumentEvent, bool> filter)
            : base(action, filter)
        {
        }

        public override void InvokeAction(Action<ArgumentEvent> action, ArgumentEvent argument)
        {
            // The argument is captured by the closure, so the queued call receives the value that
            // was dispatched.
            UnityThreadHelper.Dispatcher.Dispatch(() => { action(argument); });
        }
    }

    public sealed class MainThreadSubscriptionEvent : SubscriptionEvent
    {
        public MainThreadSubscriptionEvent(Action action, Func<bool> filter)
            : base(action, filter)
        {
        }

        public override void InvokeAction(Action action)
        {
            // Like the generic override, this hands the call to the dispatcher instead of invoking
            // it inline.
            UnityThreadHelper.Dispatcher.Dispatch(() => { action(); });
        }
    }
}
