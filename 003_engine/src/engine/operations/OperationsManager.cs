using System;
using System.Collections.Generic;
using engine.events;

namespace engine.operations
{
    /// <summary>
    /// Runs operations on MainUpdate: one main queue, in order, plus parallel queues made by
    /// AddToNewQueue. An operation starts on the frame after the one before it in its queue ended.
    /// </summary>
    public sealed class OperationsManager
    {
        #region static

        private static OperationsManager _instance;

        public static OperationsManager Get
        {
            get { return _instance ?? (_instance = new OperationsManager()); }
        }

        #endregion

        #region fields

        private readonly List<Operation> _mainQueue = new List<Operation>();
        private readonly List<List<Operation>> _queues = new List<List<Operation>>();

        #endregion

        #region constructor

        private OperationsManager()
        {
            _queues.Add(_mainQueue);
            // Not bound to the scene: the queues go on across scene loads.
            MainUpdate.GlobalSubscribe(Update, false);
        }

        #endregion

        #region public methods

        public void Add(Operation operation)
        {
            _mainQueue.Add(operation);
        }

        public void Add(Action action)
        {
            Add(new ActionOperation(action));
        }

        public void AddToNewQueue(Operation operation)
        {
            _queues.Add(new List<Operation> { operation });
        }

        #endregion

        #region private methods

        private void Update()
        {
            // Operations may add to the queues while they run, so a copy is walked.
            foreach (var queue in _queues.ToArray())
            {
                if (queue.Count == 0)
                    continue;
                var operation = queue[0];
                if (!operation.IsStarted)
                    operation.Start();
                else
                    operation.Poll();
                if (!operation.IsFinished)
                    continue;
                queue.RemoveAt(0);
                if (queue.Count == 0 && queue != _mainQueue)
                    _queues.Remove(queue);
            }
        }

        #endregion
    }
}
