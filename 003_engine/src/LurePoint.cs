/*
 * A lure on the map that keeps up to eight extra mons around itself. SetLure subscribes to mon
 * removal, reads the lure settings and schedules the first spawn round five seconds later. Each
 * round rolls the lure bonus and reschedules itself after a random cooldown. A removed mon frees
 * its slot and restarts the schedule if no round is pending. MainUpdate removes the lure and all
 * its mons once the player walks far enough away.
 */
using engine.system;
using System;
using UnityEngine;
using System.Collections.Generic;
using engine.helpers;
using engine.unity;using engine.controllers;

public class LurePoint : MapGamePoint
{
    private LureData _lureData;
    private UserLureData _userLureData;


    /// <summary>
    /// Eight compass offsets, one per spawn slot, each slightly raised. The slot index is the key
    /// in listSpawnedMons, and each offset is scaled by 10 around the lure.
    /// </summary>
    List<Vector3> roseOfWind = new List<Vector3>
        {
            new Vector3(1, 0.11f, -1),
            new Vector3(1, 0.11f, 0),
            new Vector3(1, 0.11f, 1),
            new Vector3(-1, 0.11f, -1),
            new Vector3(-1, 0.11f, 0),
            new Vector3(-1, 0.11f, 1),
            new Vector3(0, 0.11f, -1),
            new Vector3(0, 0.11f, 1),
        };


    /// <summary>
    /// Maps each occupied slot to the mon standing in it.
    /// </summary>
    private Dictionary<int, PixelMonPoint> listSpawnedMons = new Dictionary<int, PixelMonPoint>();

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Pairs with the subscription made in SetLure.
        MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_PIXELMON, OnRemovePixelmon);
    }

    public void SetLure(UserLureData lure_data)
    {
        MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_PIXELMON, OnRemovePixelmon);
        _userLureData = lure_data;
        _lureData = ArtikulController.Get.GetLureData();
        // The lure's latitude and longitude are stored as the section coordinates.
        Init(_userLureData.latitude, _userLureData.longitude);

        AppearPoint();

        // Lifetime passed on is what is left of the lure lifetime since its creation.
        SetlifeTime((float)(_userLureData.cTime + _lureData.lifeTime - Utility.Time));

        Invoke("SpawnExtraMons", 5);
    }

    public override void MainUpdate(bool needShow)
    {
        base.MainUpdate(needShow);

        // DistanceToPers is squared, so the remove distance is squared too before the comparison.
        if (DistanceToPers >= _lureData.lureRemoveDistance*_lureData.lureRemoveDistance)
        {
            foreach (var mon in listSpawnedMons)
            {
                mon.Value.DestroyMapGamePoint();
            }
            DestroyMapGamePoint();
            UserLureController.Get.RemoveLure(_userLureData);
        }
    }

    /// <summary>
    /// Для того, чтобы удалить лист из списка заспавнившихся
    /// </summary>
    /// <param name="obj"></param>
    private void OnRemovePixelmon(MapUnitsController.MapUnitsEventArgs obj)
    {
        var pixelMonPoint = obj.Unit.GetComponent<PixelMonPoint>();
        if (pixelMonPoint == null)
            return;
        // Remove is followed at once by break, so the changed dictionary is never enumerated
        // again.
        foreach (var mon in listSpawnedMons)
        {
            if (mon.Value.Equals(pixelMonPoint))
            {
                listSpawnedMons.Remove(mon.Key);
                // Freeing a slot schedules a new spawn after a random cooldown, unless one is
                // already scheduled.
                if (!IsInvoking("SpawnExtraMons")) SpawnNext();
                break;
            }
        }
    }

    private void SpawnNext()
    {
        float randomCooldown = UnityEngine.Random.Range(_lureData.minCoolDown, _lureData.maxCoolDown);
        Invoke("SpawnExtraMons", randomCooldown);
    }

    private void SpawnExtraMons()
    {
        // When full or inactive, the round returns without rescheduling. Spawning then resumes
        // only after a mon is removed.
        if (listSpawnedMons.Count >= _lureData.maxMonAtLure || !LureController.Get.IsActive)
        {
            return;
        }

        int bonusId = _lureData.lureBonusId;

        var bonus = BonusController.Get.ProcessBonus(bonusId);
        List<int> spawnedPixelMonIds = new List<int>();

        // Each bonus entry is an artikul id with a count, expanded into repeated ids: {7: 2, 9: 1}
        // gives 7, 7, 9. Hidden mons are skipped.
        foreach (var item in bonus.artikuls)
        {
            if (CustomContentController.Get.IsHideMon(item.Key))
                continue;
            for (var i = 0; i < item.Value; i++)
            {
                spawnedPixelMonIds.Add(item.Key);
            }
        }

        // Mons beyond the free slots are not spawned.
        for (var i = 0; i < spawnedPixelMonIds.Count && listSpawnedMons.Count < roseOfWind.Count; i++)
        {
            SpawnPixelMonByID(spawnedPixelMonIds[i]);
        }

        SpawnNext();
    }

    /// <summary>
    /// Spawn Pixelmon by id
    /// </summary>
    private void SpawnPixelMonByID(int id_)
    {
        PixelMonData pixelMonData = ArtikulController.Get.GetPixelMonDataByArtikulId(id_);
        var path = System.IO.Path.Combine(PrefabDefinitions.PathToPixelMons, pixelMonData.prefabName);
        var prefab = Resources.Load(path) as GameObject;
        var gMon = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0));
        gMon.transform.parent = LureController.Get.mapPointsContainer.transform;
        var monPoint = gMon.GetComponent<PixelMonPoint>();

        // The mon gets section coordinates 0, 0 and its data before it is placed.
        monPoint.SetPixelMonData(0, 0, pixelMonData, true);

        int slot = 0;
        do
        {
            // Tries random slots until a free one comes up. This method is only called while fewer
            // than eight slots are filled, so the loop ends.
            slot = UnityEngine.Random.Range(0, roseOfWind.Count);
        }
        while (listSpawnedMons.ContainsKey(slot));

        // Example: slot (1, 0.11, -1) puts the mon at offset (10, 1.1, -10) from the lure.
        gMon.transform.position = roseOfWind[slot] * 10f + _cachedTransform.position;

        listSpawnedMons[slot] = monPoint;

        MapPointSpawnController.Get.AddToMapGrid(monPoint);
    }
}
