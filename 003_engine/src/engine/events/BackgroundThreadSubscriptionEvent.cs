/*
 * Subscription variants whose handlers run on thread-pool threads rather than on the dispatching
 * thread. They keep the base class's filter and call logic and replace only the final
 * InvokeAction.
 */
using System;
using System.Threading;

namespace engine.events
{
    /// <summary>
    /// Runs the handler on the thread pool; the filter has already run on the dispatching thread.
    /// </summary>
    public sealed class BackgroundThreadSubscriptionEvent<ArgumentEvent> : SubscriptionEvent<ArgumentEvent>
    {
        public BackgroundThreadSubscriptionEvent(Action<ArgumentEvent> action, Func<ArgumentEvent, bool> filter)
            : base(action, filter)
        {
        }

        public override void InvokeAction(Action<ArgumentEvent> action, ArgumentEvent argument)
        {
            // QueueUserWorkItem returns at once, so dispatch carries on before the handler runs.
            // Handlers queued by several dispatches may run together and in any order.
            ThreadPool.QueueUserWorkItem(state => action(argument));
        }
    }

    public sealed class BackgroundThreadSubscriptionEvent : SubscriptionEvent
    {
        public BackgroundThreadSubscriptionEvent(Action action, Func<bool> filter)
            : base(action, filter)
        {
        }

        public override void InvokeAction(Action action)
        {
            ThreadPool.QueueUserWorkItem(state => action());
        }
    }
}
