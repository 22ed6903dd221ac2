using System;
using System.Collections.Generic;
using ActionStreetMap.Core;
using engine.controllers;
using engine.events;
using engine.unity;
using UnityEngine;

namespace ActionStreetMap.Core
{
    /// <summary>
    /// What an ASMController event carries.
    /// </summary>
    public class BaseASMEventData
    {
    }

    /// <summary>
    /// A tile event: the tile's index on the map grid (x along map x, y along map z).
    /// </summary>
    public class TimeManagerEventData : BaseASMEventData
    {
        public int indexTileX;
        public int indexTileY;
    }
}

/// <summary>
/// The game's bridge to the map (ActionStreetMap). The map's origin is the device position when the
/// map screen is up; map units are metres, x to the east, z to the north. The tiles around the
/// player are loaded, activated and deactivated as the player moves.
/// </summary>
public class ASMController : MonoSingleton<ASMController>
{
    #region EventSystem
    public enum EventType
    {
        TILE_ACTIVATE,
        TILE_DEACTIVATE,
        TILE_CREATE,
        TILE_LOAD_START,
        RELATIVE_POINT_INITED
    }
    private static readonly BaseEvent<BaseASMEventData> Dispatcher = new BaseEvent<BaseASMEventData>();
    public static void Dispatch(EventType evnt, BaseASMEventData arg = null)
    {
        Dispatcher.Dispatch(arg, evnt);
    }
    public static void Subscribe(EventType eventType, Action<BaseASMEventData> action)
    {
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }
    public static void Unsubscribe(EventType eventType, Action<BaseASMEventData> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }
    #endregion

    #region Fields
    // Metres a degree of latitude (and of longitude on the equator).
    private const double MetersPerDegree = 111319.49;

    public float TileSize = 250f;
    // Tiles kept active on each side of the player's tile.
    public int TileRadius = 1;
    // The tile server: the reserve URL is used once the main one fails.
    public bool IsReservedUsingUrl;

    private bool _isRelativePointInited;
    private GeoCoordinate _relativePoint;
    private double _lonScale = 1;
    private Vector2 _playerTile;
    private bool _hasPlayerTile;
    private readonly HashSet<Vector2> _activeTiles = new HashSet<Vector2>();
    private readonly List<Vector2> _loadingTiles = new List<Vector2>();
    #endregion

    #region Geo
    public GeoCoordinate GetGeoPositionByMap(float x, float z)
    {
        return new GeoCoordinate(_relativePoint.Latitude + z / MetersPerDegree,
            _relativePoint.Longitude + x / (MetersPerDegree * _lonScale));
    }

    public MapPoint GetMapByGeoPosition(GeoCoordinate coordinate)
    {
        return new MapPoint((float)((coordinate.Longitude - _relativePoint.Longitude) * MetersPerDegree * _lonScale),
            (float)((coordinate.Latitude - _relativePoint.Latitude) * MetersPerDegree));
    }
    #endregion

    #region Tiles
    protected override void Init()
    {
        if (Input.location.status == LocationServiceStatus.Stopped)
            Input.location.Start();
    }

    private void Update()
    {
        if (!_isRelativePointInited)
        {
            // The map starts once the map screen is up (its controllers listen by then): the
            // device position of that moment becomes the map's origin.
            if (AppStateController.Get.CurrentState != AppStateController.States.IN_MAP || Input.location.status != LocationServiceStatus.Running)
                return;
            _relativePoint = new GeoCoordinate(Input.location.lastData.latitude, Input.location.lastData.longitude);
            _lonScale = Math.Cos(_relativePoint.Latitude * Math.PI / 180.0);
            _isRelativePointInited = true;
            Dispatch(EventType.RELATIVE_POINT_INITED, new BaseASMEventData());
        }

        // Tiles that started loading last frame are built now.
        for (int i = 0; i < _loadingTiles.Count; i++)
        {
            Dispatch(EventType.TILE_CREATE, TileData(_loadingTiles[i]));
            if (_activeTiles.Contains(_loadingTiles[i]))
                Dispatch(EventType.TILE_ACTIVATE, TileData(_loadingTiles[i]));
        }
        _loadingTiles.Clear();

        Transform player = MonoSingleton<MapUnitsController>.Get.MyPlayer;
        if (player == null)
            return;

        // Rounded as MapPointSpawnController rounds: tile i is centred at i * TileSize.
        Vector2 tile = new Vector2(Convert.ToInt32(player.position.x / TileSize), Convert.ToInt32(player.position.z / TileSize));
        if (_hasPlayerTile && tile == _playerTile)
            return;
        _hasPlayerTile = true;
        _playerTile = tile;

        foreach (Vector2 old in new List<Vector2>(_activeTiles))
        {
            if (Mathf.Abs(old.x - tile.x) > TileRadius || Mathf.Abs(old.y - tile.y) > TileRadius)
            {
                // A tile still loading finishes its load but was never active.
                _activeTiles.Remove(old);
                if (!_loadingTiles.Contains(old))
                    Dispatch(EventType.TILE_DEACTIVATE, TileData(old));
            }
        }

        for (int x = -TileRadius; x <= TileRadius; x++)
        {
            for (int y = -TileRadius; y <= TileRadius; y++)
            {
                Vector2 index = new Vector2(tile.x + x, tile.y + y);
                if (_activeTiles.Add(index))
                {
                    _loadingTiles.Add(index);
                    Dispatch(EventType.TILE_LOAD_START, TileData(index));
                }
            }
        }
    }

    private static TimeManagerEventData TileData(Vector2 index)
    {
        return new TimeManagerEventData { indexTileX = (int)index.x, indexTileY = (int)index.y };
    }
    #endregion
}
