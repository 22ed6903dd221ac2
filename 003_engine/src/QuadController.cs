/*
 * Streams ground tiles on a grid around the player. Start places the tile under the player. Update
 * then refreshes every 0.5 seconds by removing at most one distant tile and adding tiles under the
 * four corners of a half-tile box around the player. Tiles are keyed by grid index, placed at
 * index times tile scale with y = -1, and take the day or night texture when created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using engine.unity;
using engine.helpers;

public class QuadController : MonoBehaviour
{

    public GameObject quad;
    /// <summary>
    /// Maps a grid index to its tile; membership here decides whether AddQuad creates a tile.
    /// </summary>
    private Dictionary<Vector2, GameObject> quads = new Dictionary<Vector2, GameObject>();

    private Transform _playerCacheTransform = null;

    #region refresh quads

    private float updTime = 0;
    private float refreshTime = 0.5f;


    
    /// <summary>
    /// Half the tile size, used to test the points around the player where a neighbouring tile is
    /// needed.
    /// </summary>
    double _bouningOffset = 0;
    double _quadSize = 0;

    #endregion

    void Start()
    {
        _quadSize = quad.transform.localScale.x;
        _bouningOffset = _quadSize * 0.5;

        _playerCacheTransform = MapUnitsController.Get.MyPlayer.transform;
        quad.gameObject.SetActive(false);
        // Convert.ToInt32 rounds to the nearest integer, so index 0 covers -0.5 to 0.5 tile
        // widths. With a tile size of 10 and player x of 12, the index is 1.
        Vector2 index = new Vector2(Convert.ToInt32(_playerCacheTransform.position.x / quad.transform.localScale.x),
            Convert.ToInt32(_playerCacheTransform.position.z / quad.transform.localScale.z));
        // The first tile is the one under the player.
        Vector3 firtsPos = new Vector3(index.x * quad.transform.localScale.x, 0, index.y * quad.transform.localScale.z);
        firtsPos.y = -1;
        GameObject tile = Instantiate(quad, firtsPos, quad.transform.rotation) as GameObject;
        tile.gameObject.SetActive(true);
        quads[index] = tile;
        updTime = 0;
        MapDayNightController.OnMapStart();
    }
	// Update is called once per frame
	void Update ()
	{
	    updTime += Time.deltaTime;
        if(updTime >= refreshTime)
        {
            updTime = 0;
            TryDeletedQuads();
            TryAddQuads();
        }
	}

    void TryAddQuads()
    {
        var playerX = _playerCacheTransform.position.x;
        var playerZ = _playerCacheTransform.position.z;

        // Shifting by half a tile finds the tiles under the box corners. With size 10 and x 12,
        // (12 + 5) / 10 rounds to 2 and (12 - 5) / 10 rounds to 1, so both columns 1 and 2 get a
        // tile.
        Vector2 index = new Vector2(Convert.ToInt32((playerX + _bouningOffset) / (_quadSize)),
          Convert.ToInt32((playerZ + _bouningOffset)  / (_quadSize)));
        AddQuad(index);

        index = new Vector2(Convert.ToInt32((playerX + _bouningOffset) / (_quadSize)),
            Convert.ToInt32((playerZ - _bouningOffset) / (_quadSize)));
        AddQuad(index);

        index = new Vector2(Convert.ToInt32((playerX - _bouningOffset) / (_quadSize)),
            Convert.ToInt32((playerZ + _bouningOffset) / (_quadSize)));
        AddQuad(index);

        index = new Vector2(Convert.ToInt32((playerX - _bouningOffset) / (_quadSize)),
           Convert.ToInt32((playerZ - _bouningOffset) / (_quadSize)));
        AddQuad(index);
    }

    void AddQuad(Vector2 indx)
    {
        if (!quads.ContainsKey(indx))
        {
            Vector3 pos = new Vector3(indx.x * quad.transform.localScale.x, -1, indx.y * quad.transform.localScale.z);
            GameObject tile = Instantiate(quad, pos, quad.transform.rotation) as GameObject;
            tile.gameObject.SetActive(true);
            quads[indx] = tile;
            // The texture is chosen only when the tile is created.
            var newQaudText = (Utility.GetDayTime() == DayTime.Day)
                ? MapDayNightController.quadDayTexture
                : MapDayNightController.quadNightTexture;
            var mesh = tile.GetComponent<MeshRenderer>();
            if (mesh != null)
            {
                mesh.material.mainTexture = newQaudText;
            }
        }
    }

    void TryDeletedQuads()
    {
        var playerX = _playerCacheTransform.position.x;
        var playerZ = _playerCacheTransform.position.z;

        Vector2 playerIndex = new Vector2(Convert.ToInt32(playerX / quad.transform.localScale.x),
            Convert.ToInt32(playerZ / quad.transform.localScale.z));

        foreach(var q in quads.Keys)
        {
            // Manhattan distance in grid steps. From player index (0,0), tile (2,1) is 3 away and
            // is removed, while tile (1,1) at distance 2 stays.
            if(Math.Abs(q.x - playerIndex.x) + Math.Abs(q.y - playerIndex.y) > 2)
            {
                Destroy(quads[q]);
                quads.Remove(q);
                // Removing from the dictionary during foreach would break the enumerator, so the
                // loop stops after one removal. As a result, at most one tile is removed per
                // refresh.
                break;
            }
        }
    }
}
