using System;
using engine.events;
using engine.logger;

namespace engine.operations
{
    /// <summary>
    /// What an operation reports to its subscribers when it ends.
    /// </summary>
    public enum StatusEvent
    {
        Complete,
        Error
    }

    /// <summary>
    /// One step run by OperationsManager. It ends with Complete or Error, which runs Result once and
    /// dispatches the operation itself under that StatusEvent.
    /// </summary>
    public abstract class Operation : BaseEvent<Operation>
    {
        #region fields

        /// <summary>
        /// Progress from 0 to 1, for the operations that can tell it.
        /// </summary>
        public readonly BaseEvent<float> ProgressDispather = new BaseEvent<float>();

        #endregion

        #region properties

        public bool IsComplete { get; protected set; }

        public bool IsError { get; private set; }

        public virtual bool Cancel { get; set; }

        internal bool IsStarted { get; private set; }

        internal bool IsFinished { get; private set; }

        #endregion

        #region public methods

        public virtual void Complete()
        {
            IsComplete = true;
            Finish(StatusEvent.Complete);
        }

        #endregion

        #region protected methods

        protected abstract void Execute();

        /// <summary>
        /// Cleanup after the operation ended either way.
        /// </summary>
        protected virtual void Result() { }

        protected void Error()
        {
            IsError = true;
            Finish(StatusEvent.Error);
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Called by the manager once; an exception in Execute ends the operation with an error.
        /// </summary>
        internal void Start()
        {
            IsStarted = true;
            try
            {
                Execute();
            }
            catch (Exception ex)
            {
                DebugTrace.Error("Operation {0}: {1}", GetType().Name, ex);
                Error();
            }
        }

        /// <summary>
        /// Called by the manager every frame: an operation that only set IsComplete ends here.
        /// </summary>
        internal void Poll()
        {
            if (IsComplete)
                Finish(StatusEvent.Complete);
        }

        #endregion

        #region private methods

        private void Finish(StatusEvent status)
        {
            if (IsFinished)
                return;
            IsFinished = true;
            Result();
            Dispatch(this, status);
        }

        #endregion
    }
}
