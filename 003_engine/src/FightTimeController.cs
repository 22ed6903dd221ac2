using System;
using System.Collections.Generic;
using engine.events;
using UnityEngine;

/// <summary>
/// The clock of a fight: time points registered in seconds from the start fire in their order of
/// time once dispatching starts.
/// </summary>
public sealed class FightTimeController
{
    #region EventSystem
    public enum EventType
    {
        EndFreeze,
        EndRace
    }

    public class TimePointData
    {
        public EventType type;
        public int time;
        public int param;
    }

    private static readonly BaseEvent<TimePointData> Dispatcher = new BaseEvent<TimePointData>();

    public static void Subscribe(EventType eventType, Action<TimePointData> action)
    {
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }

    public static void Unsubscribe(EventType eventType, Action<TimePointData> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }

    private static void Dispatch(TimePointData data)
    {
        Dispatcher.Dispatch(data, data.type);
    }
    #endregion

    #region Fields
    private readonly List<TimePointData> _points = new List<TimePointData>();
    private float _startTime;
    private bool _isDispatching;
    #endregion

    #region Public methods
    public void RegisterTimePoint(EventType type, int time, int param)
    {
        _points.Add(new TimePointData { type = type, time = time, param = param });
    }

    public void StartDispatch()
    {
        if (_isDispatching)
            return;

        _isDispatching = true;
        _startTime = Time.time;
        // Not bound to the scene: the fight may load its scene again while the clock runs.
        MainUpdate.GlobalSubscribe(OnUpdate, false);
    }

    /// <summary>
    /// Stops the clock and forgets the points that have not fired.
    /// </summary>
    public void Release()
    {
        _isDispatching = false;
        _points.Clear();
        MainUpdate.GlobalUnsubscribe(OnUpdate);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Each due point fires once, earliest first; a handler may release the clock.
    /// </summary>
    private void OnUpdate()
    {
        float elapsed = Time.time - _startTime;
        while (_isDispatching)
        {
            TimePointData next = null;
            foreach (var point in _points)
                if (point.time <= elapsed && (next == null || point.time < next.time))
                    next = point;
            if (next == null)
                return;

            _points.Remove(next);
            Dispatch(next);
        }
    }
    #endregion
}
