/*
 * Wraps a delegate as an Operation. A null action finishes at once, and an exception thrown by the
 * action skips Complete.
 */
using System;

namespace engine.operations
{
    /// <summary>
    /// Runs the action, then completes.
    /// </summary>
    public class ActionOperation : Operation
    {
        private readonly Action _action;

        public ActionOperation(Action action)
        {
            _action = action;
        }

        protected override void Execute()
        {
            if (_action != null)
                _action();
            Complete();
        }
    }
}
