/*
 * Keeps map points apart on two grids. The global grid splits each tile, keyed by section, into 5
 * by 5 cells. Each MapGamePoint added there gets a random free cell and is moved into it. The
 * detailed grid holds transforms by small cells of 10 or 15 units and shifts a point outward until
 * its cell is free. Init must run first because every cell size comes from the tile size, and
 * Update re-registers the player in the detailed grid on each call.
 */
using System;
using System.Collections.Generic;
using engine.unity;using engine.helpers;
using engine.system;using PiStat;
using UnityEngine;

public class MapGridRegistrator
{
    private Transform _myPlayerTransform;
    /// <summary>
    /// string - tile  
    /// string - x, z
    /// </summary>
    private Dictionary<string, Dictionary<string, Transform>> globalGrid = new Dictionary<string, Dictionary<string, Transform>>();
    /// <summary>
    /// Keys are the section key plus small-cell indexes, and each key holds one transform, the
    /// player's included.
    /// </summary>
    private Dictionary<string, Transform> detailedGrid = new Dictionary<string, Transform>();
    /// <summary>
    /// Cell sizes stay at float.Epsilon until Init sets them.
    /// </summary>
    private float _gridCellSize = float.Epsilon;
    private float _gridSmallCellSize = float.Epsilon;
    private float _tileSize = float.Epsilon;
    List<Vector3> roseOfWind = new List<Vector3>
        {
            new Vector3(1, 0, -1),
            new Vector3(1, 0, 0),
            new Vector3(1, 0, 1),
            new Vector3(-1, 0, -1),
            new Vector3(-1, 0, 0),
            new Vector3(-1, 0, 1),
            new Vector3(0, 0, -1),
            new Vector3(0, 0, 1),
        };

    public void Init(float tileSize)
    {
        _tileSize = tileSize;
        // The tile is cut into five cells per side, so a tile of 500 gives cells of 100.
        _gridCellSize = _tileSize / 5f;
        _gridSmallCellSize = ISystemInfo.Get.IsLowDevice ? 10: 15;
        _myPlayerTransform = MapUnitsController.Get.MyPlayer;
    }

    public void Remove(Transform mgp)
    {
        // first global one occurencies by mgp
        foreach (var tile in globalGrid)
        {
            foreach (var cell in tile.Value)
            {
                if (cell.Value == mgp.transform)
                {
                    tile.Value.Remove(cell.Key);
                    break;
                }
            }

            if (tile.Value.Count == 0)
            {
                globalGrid.Remove(tile.Key);
                break;
            }
        }

        // second detail one occurencies by mgp
        foreach (var detPos in detailedGrid)
        {
            // Only the first detailed cell holding the transform is freed.
            if (detPos.Value == mgp.transform)
            {
                detailedGrid.Remove(detPos.Key);
                break;
            }
        }
    }

    public bool Add(MapGamePoint mgp, string sectionKey, Vector3 sectionPos, bool calculateGrid = true)
    {
        string key = string.Empty;
        // The default indexes are the middle cell: five cells per side, half is 2.5, and
        // Convert.ToInt32 rounds to even, giving 2. They keep these values when calculateGrid is
        // false.
        int x = Convert.ToInt32(_tileSize / _gridCellSize * 0.5f);
        int z = Convert.ToInt32(_tileSize / _gridCellSize * 0.5f);
        
        if (!globalGrid.ContainsKey(sectionKey))
        {
            globalGrid.Add(sectionKey, new Dictionary<string, Transform>());
        }

        if (calculateGrid)
        {
            var maxTileCells = Convert.ToInt32(_tileSize/_gridCellSize);
            // With five cells per side a tile holds at most 25 points. A full tile shows a warning
            // naming the point type and refuses the point.
            if (globalGrid[sectionKey].Count >= maxTileCells * maxTileCells)
            {
                MessageWindow.Show(new MessageWindowParams(
                    string.Format("Нельзя впихнуть больше {0} в этот тайл!!! пересмотрите настройку бонусов на тайле", mgp.GetType()),
                    "AHTUNG!!!",
                    string.Empty,
                    null,
                    "OK",
                    null,
                    "CANCEL",
                    MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));

                return false;
            }

            // Picks random cells until one is unused or holds a null transform, which is then
            // reused.
            do
            {
                x = UnityEngine.Random.Range(0, maxTileCells);
                z = UnityEngine.Random.Range(0, maxTileCells);
                key = sectionKey + "_" + (x + "_" + z);
            }
            while (globalGrid[sectionKey].ContainsKey(key) && globalGrid[sectionKey][key] != null);
        }

        if (globalGrid[sectionKey].ContainsKey(key))
        {
            globalGrid[sectionKey][key] = mgp.transform;
        }
        else
        {
            globalGrid[sectionKey].Add(key, mgp.transform);
        }
        
        // Example: with cells of 100, cell (2, 3) lands 200 to 250 along x and 400 to 425 along z
        // from sectionPos. The y value stays that of sectionPos.
        mgp.transform.position = sectionPos
            + new Vector3(x * _gridCellSize+  _gridCellSize * UnityEngine.Random.Range(0, 0.5f), 0,
            z * _gridCellSize + _gridCellSize * UnityEngine.Random.Range(1f, 1.25f));
        return true;
    }

    public void Add(Transform mgp, string sectionKey, bool changePos = true)
    {
        string key = string.Empty;
        var pos = mgp.position;
        var shift = GetParticularGridIndex(pos);
        key = sectionKey + "_" + shift.x + "_" + shift.y;
        int i = 0;
        float dist = 1;
        // Ring search: the point's own cell first, then the eight neighbours one small cell away,
        // then two away, and so on until a free key turns up.
        while (detailedGrid.ContainsKey(key))
        {
            pos = mgp.position + roseOfWind[i] * _gridSmallCellSize*dist;
            shift = GetParticularGridIndex(pos);    
            key = sectionKey + "_" + shift.x + "_" + shift.y;
            ++i;
            if (i >= roseOfWind.Count)
            {
                dist++;
                i = 0;
            }
        }
        detailedGrid.Add(key, mgp);
        // The transform moves only when a shift was needed and changePos allows it.
        if (pos != mgp.position && changePos)
        {
            mgp.position = pos;
        }
        
    }

    private Vector2 GetParticularGridIndex(Vector3 mgpPosition)
    {
        // The index is the position within its tile, divided by the small cell, rounded and made
        // positive. For example, x 1234 with a 500 tile and 15-unit cells gives 234 / 15 = 15.6,
        // so index 16, and x -1234 also gives 16.
        float position = mgpPosition.x%_tileSize;
        position /= _gridSmallCellSize;
        int indexX = Mathf.Abs(Convert.ToInt32(position));
        position = mgpPosition.z%_tileSize;
        position /= _gridSmallCellSize;
        int indexZ = Mathf.Abs(Convert.ToInt32(position));
        return new Vector2(indexX, indexZ);
    }

    /// <summary>
    /// if my player need to change his position, point which own player must update its position on grid
    /// </summary>
    public void Update()
    {
        if (_myPlayerTransform == null)
        {
            return;
        }
        // The player is removed and re-added so its detailed cell follows it. changePos is false,
        // so the player itself is never moved, while points added later avoid its cell.
        Remove(_myPlayerTransform);
        // The tile index is rounded, so x 1260 with a 500 tile gives 2.52, rounded to 2.
        int i = Convert.ToInt32(_myPlayerTransform.position.x/_tileSize);
        int j = Convert.ToInt32(_myPlayerTransform.position.z / _tileSize);
        var keyForHashArray = i.ToString() + "_" + j;
        Add(_myPlayerTransform, keyForHashArray, false);
    }

    internal bool CanAdd(string sectionKey)
    {
        // True for an unseen section, or one with fewer than 25 entries at five cells per side.
        int spawnZoneLength = Convert.ToInt32(_tileSize / _gridCellSize);
        return !globalGrid.ContainsKey(sectionKey) || globalGrid[sectionKey].Count < spawnZoneLength * spawnZoneLength;
    }
}
