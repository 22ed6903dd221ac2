using System;
using System.Collections.Generic;
using engine.operations;
using engine.unity;

/// <summary>
/// Runs a fight: creates the Photon room for a map, starts the map's fight mode in it and closes it.
/// </summary>
public sealed class FightController
{
    #region Singletone
    private FightController()
    {
        RoomController = new FightRoomController();
    }

    private static FightController _instance = null;
    public static FightController Get
    {
        get { return _instance ?? (_instance = new FightController()); }
    }
    #endregion

    #region Fields
    private MapData _mapData;
    private Action _onError;
    #endregion

    #region Properties
    public bool IsFightProcess { get; private set; }

    public FightRoomController RoomController { get; private set; }

    public FightTimeController TimeController { get; private set; }

    public ProcessBaseModeFight ProcessModeFight { get; private set; }
    #endregion

    #region Public methods
    /// <summary>
    /// Connects, then creates a room and starts the fight on the map (a random one for an unknown
    /// id); onError runs when the map is missing or the connection or room fails.
    /// </summary>
    public void CreateRoom(int mapId, Action onError)
    {
        _onError = onError;
        _mapData = FindMap(mapId);
        if (_mapData == null)
        {
            OnError();
            return;
        }

        MonoSingleton<PhotonConnectController>.Get.Connect();
        var wait = new WaitPhotonConnectAndReadyOperation();
        wait.Subscribe<StatusEvent>(OnConnected, StatusEvent.Complete);
        wait.Subscribe<StatusEvent>(operation => OnError(), StatusEvent.Error);
        OperationsManager.Get.Add(wait);
    }

    public void ResumeFight()
    {
        ProcessModeFight.ResumeFight();
    }

    /// <summary>
    /// Leaves the room and starts the same map again in a new one.
    /// </summary>
    public void RestartBattle()
    {
        int mapId = _mapData.id;
        CloseRoom();
        FightScreen.Get.Show(mapId);
    }

    /// <summary>
    /// Ends the fight and leaves the room (OnLeftRoom follows when one was joined).
    /// </summary>
    public void CloseRoom()
    {
        PhotonConnectController.Unsubscribe(PhotonConnectController.EventType.OnJoinedRoom, OnJoinedRoom);

        if (IsFightProcess)
        {
            IsFightProcess = false;
            RoomController.Release();
            ProcessModeFight.Release();
            TimeController.Release();
        }

        if (PhotonNetwork.inRoom)
            PhotonNetwork.LeaveRoom();
    }
    #endregion

    #region Private methods
    private static MapData FindMap(int mapId)
    {
        MapData mapData = MapStorageData.Get.GetObjectByKey(mapId);
        if (mapData != null)
            return mapData;

        List<MapData> maps = MapStorageData.Get.GetValues();
        return maps.Count == 0 ? null : maps[UnityEngine.Random.Range(0, maps.Count)];
    }

    private void OnConnected(Operation operation)
    {
        PhotonConnectController.Subscribe(PhotonConnectController.EventType.OnJoinedRoom, OnJoinedRoom);
        if (!PhotonNetwork.CreateRoom(null))
        {
            PhotonConnectController.Unsubscribe(PhotonConnectController.EventType.OnJoinedRoom, OnJoinedRoom);
            OnError();
        }
    }

    /// <summary>
    /// The mode loads the map's scene; the clock and the room handlers are ready before it starts.
    /// </summary>
    private void OnJoinedRoom()
    {
        PhotonConnectController.Unsubscribe(PhotonConnectController.EventType.OnJoinedRoom, OnJoinedRoom);

        RoomController.Init();
        TimeController = new FightTimeController();
        ProcessModeFight = ProcessBaseModeFight.CreateProcessFightMode(_mapData);
        IsFightProcess = true;
        ProcessModeFight.Init();
    }

    private void OnError()
    {
        if (_onError != null)
            _onError();
    }
    #endregion
}
