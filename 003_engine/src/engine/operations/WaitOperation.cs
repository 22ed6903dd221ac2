/*
 * Completes after a given number of seconds, counted by adding Time.deltaTime on each MainUpdate,
 * or on the first update after Cancel is set.
 */
using UnityEngine;
using engine.events;


namespace engine.operations
{
    public class WaitOperation : Operation
    {
        readonly float _duration;
        float _current;

        public WaitOperation(float duration)
        {
            _duration = duration;
            _current = 0;
        }

        protected override void Execute()
        {
            DependSceneEvent<MainUpdate>.GlobalSubscribe(Check);
        }

        protected virtual void Check()
        {
            _current += Time.deltaTime;

            // The test is strictly greater than. With a duration of 0.5 and frames of 0.2, the
            // total reaches 0.2, 0.4, then 0.6, so completion comes on the third frame. A duration
            // of 0 completes on the first update with a positive deltaTime.
            if (_current > _duration || Cancel)
            {
                // Unsubscribing before Complete keeps Check from running again after the operation
                // has finished.
                DependSceneEvent<MainUpdate>.GlobalUnsubscribe(Check);
                Complete();
            }
        }
    }
}
