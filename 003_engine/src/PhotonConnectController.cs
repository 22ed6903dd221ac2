/*
 * Owns the single Photon connection as a MonoSingleton. Init keeps the object across scenes and
 * connects with AppVersion.DeployVersion as the game version. The PUN callbacks it receives are
 * relayed as EventType values through a static dispatcher. A connection failure reaches
 * subscribers only as OnPhotonDisconnectedNeedReconnect, while a disconnect with no failure before
 * it gives OnPhotonDisconnected.
 */
using System;
using engine.events;
using engine.unity;
using UnityEngine;

/// <summary>
/// The connection to the Photon server: connects on start, lives across scenes and turns the PUN
/// callbacks into game events.
/// </summary>
public sealed class PhotonConnectController : MonoSingleton<PhotonConnectController>
{
    #region EventSystem
    public enum EventType
    {
        OnJoinedLobby,
        OnJoinedRoom,
        OnLeftRoom,
        OnPhotonDisconnected,
        OnPhotonDisconnectedNeedReconnect
    }

    /// <summary>
    /// Static, so subscriptions exist before the instance is created and outlive it.
    /// </summary>
    private static readonly BaseEvent Dispatcher = new BaseEvent();

    public static void Subscribe(EventType eventType, Action action)
    {
        // The Contains check keeps one subscription per action and type, so subscribing twice
        // still results in a single call.
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }

    public static void Unsubscribe(EventType eventType, Action action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }

    private static void Dispatch(EventType eventType)
    {
        Dispatcher.Dispatch(eventType);
    }
    #endregion

    #region Fields
    private bool _isFailed;
    #endregion

    /// <summary>
    /// Connected, and in the lobby or a room.
    /// </summary>
    public bool IsConnectedAndReady
    {
        get { return PhotonNetwork.connectedAndReady; }
    }

    protected override void Init()
    {
        DontDestroyOnLoad(gameObject);
        Connect();
    }

    public void Connect()
    {
        // Connects only from the Disconnected state; a call while connecting or connected does
        // nothing.
        if (PhotonNetwork.connectionStateDetailed == PeerState.Disconnected)
            PhotonNetwork.ConnectUsingSettings(AppVersion.DeployVersion);
    }

    #region PUN callbacks
    private void OnJoinedLobby()
    {
        Dispatch(EventType.OnJoinedLobby);
    }

    private void OnJoinedRoom()
    {
        Dispatch(EventType.OnJoinedRoom);
    }

    private void OnLeftRoom()
    {
        Dispatch(EventType.OnLeftRoom);
    }

    /// <summary>
    /// A dropped connection; OnDisconnectedFromPhoton follows it.
    /// </summary>
    private void OnConnectionFail(DisconnectCause cause)
    {
        // The flag makes the following OnDisconnectedFromPhoton skip OnPhotonDisconnected.
        _isFailed = true;
        Dispatch(EventType.OnPhotonDisconnectedNeedReconnect);
    }

    private void OnDisconnectedFromPhoton()
    {
        // The flag is read and reset together, so it covers exactly one disconnect.
        bool isFailed = _isFailed;
        _isFailed = false;
        if (!isFailed)
            Dispatch(EventType.OnPhotonDisconnected);
    }
    #endregion
}
