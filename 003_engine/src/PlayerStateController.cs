/*
 * Per-player event hub keyed by the PlayerEvents enum. Subscribe ignores a callback that is
 * already registered, and Unsubscribe ignores one that is not. The Dispatch helpers pack at most
 * one int into EventData, or pass null.
 */
using engine.events;
using UnityEngine;

public sealed class PlayerStateController : MonoBehaviour
{
    public enum PlayerEvents
    {
        Default = 0,
        NewPhotonPlayerConnected = 1,
        UseConsumables = 2,
        GPS_STATUS_FAILED = 3,
    }

    public sealed class EventData
    {
        /// <summary>
        /// The single payload slot; its meaning depends on the event, such as a status code or an
        /// artikul id.
        /// </summary>
        public int int_val_0 = 0;
    }

    private PlayerStates CurrentState
    {
        get;
        set;
    }

    private readonly BaseEvent<EventData> Dispatcher = new BaseEvent<EventData>();

    /// <summary>
    /// The generic parameter named PlayerEvents hides the enum inside this method, so any key type
    /// is forwarded to the dispatcher unchanged.
    /// </summary>
    public void Dispatch<PlayerEvents>(PlayerEvents evnt, EventData arg = null)
    {
        this.Dispatcher.Dispatch<PlayerEvents>(arg, evnt);
    }

    public void Subscribe(PlayerEvents eventType, System.Action<EventData> callback)
    {
        if(this.Dispatcher.Contains(callback, eventType) == true)
        {
            return;
        }

        this.Dispatcher.Subscribe(callback, eventType);
    }
    public void Unsubscribe(PlayerEvents eventType, System.Action<EventData> callback)
    {
        if(this.Dispatcher.Contains(callback, eventType) == false)
        {
            return;
        }

        this.Dispatcher.Unsubscribe(callback, eventType);
    }

    public void DispatchGPSStatusFailed(LocationServiceStatus status)
    {
        // The LocationServiceStatus value travels as its integer cast.
        this.Dispatch(PlayerEvents.GPS_STATUS_FAILED, new EventData() { int_val_0 = (int)status});
    }

    public void DispatchNewPhotonPlayerConnected()
    {
        // This event carries no payload, so subscribers receive null.
        this.Dispatch(PlayerEvents.NewPhotonPlayerConnected, null);
    }
    public void DispatchUseConsumables(int artikulId)
    {
        this.Dispatch(PlayerEvents.UseConsumables, new EventData() { int_val_0 = artikulId });
    }
}
