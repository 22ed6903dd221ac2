/*
 * Places lure objects on the map and keeps a list of them in step with user lure data. Once the
 * map's reference point is ready, every active user lure is spawned under the tagged container.
 * Later ADD_LURE events spawn one more lure, and REMOVE_LURE events drop a lure from both the list
 * and the spawn grid. InitLureNearPlayer starts the flow from the player side by asking
 * UserLureController to place a new lure 15 m ahead of the player.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using engine.unity;
using ActionStreetMap.Core;
using ActionStreetMap.Core.Scripting;
using System.IO;


public class LureController : MonoSingleton<LureController> {

    [HideInInspector]
    public GameObject mapPointsContainer;

    private bool isActive;
    public bool IsActive
    {
        get
        {
            return isActive;
        }
    }

    private List<MapGamePoint> lures = new List<MapGamePoint>();

    /// <summary>
    /// The subscriptions made here are undone in OnDestroy with the same handlers, so the two lists
    /// must stay paired.
    /// </summary>
    protected override void Init()
    {
        isActive = true;

        ASMController.Subscribe(ASMController.EventType.RELATIVE_POINT_INITED, InitLuresOnMap);

        UserLureController.Subscribe<UserLureController.EventType>(UserLureController.EventType.ADD_LURE, OnAddLure);
        MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_LURE, OnRemoveLure);
    }

    protected override void OnDestroy()
    {
        ASMController.Unsubscribe(ASMController.EventType.RELATIVE_POINT_INITED, InitLuresOnMap);
        UserLureController.Unsubscribe<UserLureController.EventType>(UserLureController.EventType.ADD_LURE, OnAddLure);
        MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_LURE, OnRemoveLure);
    }

    protected override void OnApplicationQuit()
    {
        // This is cleared on quit, so IsActive reports false during shutdown.
        this.isActive = false;
    }

    public void InitLureNearPlayer()
    {
        NotifyController.Get.Push(new NotifyData()
        {
            type = NotifyType.LURE_START,
            text = LocalizationManager.GetTranslate("ui.notify.lure_start"),
        });

        // The follow-up notification is called by name three seconds later. Renaming
        // LureStartNotifNext without changing this string silently stops it.
        Invoke("LureStartNotifNext", 3);

        //Инициализируем приманку в 15 метрах перед игроком
        Transform playerTransform = MapUnitsController.Get.MyPlayer.transform;
        GeoCoordinate playerGeoCoordinate = ASMController.Get.GetGeoPositionByMap(playerTransform.position.x, playerTransform.position.z);

        // The 15 m offset is added in meters: degrees are scaled to meters, forward z is added to
        // latitude and forward x to longitude, then the result is scaled back. A degree of
        // longitude is shorter by the cosine of the latitude.
        double lure_lat = playerGeoCoordinate.Latitude * GPSKalmanFilter.DEG_TO_METER + playerTransform.forward.normalized.z * 15f;
        // At latitude 60° the cosine is 0.5, so a forward vector pointing due east adds 30
        // degree-scaled metres to the longitude before the value is converted back.
        double lure_long = playerGeoCoordinate.Longitude * GPSKalmanFilter.DEG_TO_METER + playerTransform.forward.normalized.x * 15f / System.Math.Cos(playerGeoCoordinate.Latitude * System.Math.PI / 180.0);

        //переводим обратно в градусы
        lure_lat *= GPSKalmanFilter.METER_TO_DEG;
        lure_long *= GPSKalmanFilter.METER_TO_DEG;

        UserLureController.Get.UseLureAtGeoCoordinates(lure_lat, lure_long);
    }

    private void LureStartNotifNext()
    {
        NotifyController.Get.Push(new NotifyData()
        {
            type = NotifyType.LURE_START,
            text = LocalizationManager.GetTranslate("ui.notify.lure_start_1"),
        });
    }

    private void OnRemoveLure(MapUnitsController.MapUnitsEventArgs obj)
    {
        // The removed unit is expected to carry a MapGamePoint, and that same reference is taken
        // out of both the list and the spawn grid.
        MapGamePoint lure = obj.Unit.GetComponent<MapGamePoint>();
        lures.Remove(lure);
        MapPointSpawnController.Get.RemoveFromMapGrid(lure);
    }

    private void OnAddLure(UserLureController.EventData obj)
    {
        UserLureData userLure = UserArtikulController.Get.GetUserLureByUserLureArtikulId(obj.artikulId);
        this.SpawnLure(userLure);
    }

    private void InitLuresOnMap(ActionStreetMap.Core.BaseASMEventData obj)
    {
        // SpawnLure parents every lure to this container, so this lookup must come before any
        // spawn.
        mapPointsContainer = GameObject.FindWithTag("MonContainer");
        // Clearing first keeps lures from an earlier map out of the list before the active set is
        // spawned again.
        lures.Clear();

        List<UserLureData> activeLures = UserLureController.Get.GetActiveLures();
        for (int i = 0; i < activeLures.Count; i++)
        {
            this.SpawnLure(activeLures[i]);
        }
    }

    private void SpawnLure(UserLureData userLure)
    {
        // The prefab comes from GetLureData, which takes no argument, so it is not chosen per user
        // lure. Only the position and the data passed to SetLure differ between lures.
        LureData lureData = ArtikulController.Get.GetLureData();

        string path = Path.Combine(PrefabDefinitions.PathToLures, lureData.prefabName);
        GameObject lurePrefab = Resources.Load(path) as GameObject;

        ActionStreetMap.Core.MapPoint mapPoint = ASMController.Get.GetMapByGeoPosition(new GeoCoordinate(userLure.latitude, userLure.longitude));
        // Map X and Y become world x and z, and the lure is placed at height 0.
        Vector3 lureSpawnPosition = new Vector3(mapPoint.X, 0, mapPoint.Y);

        // The int overload of Random.Range gives a yaw from 0 to 359 degrees.
        var objLure = (GameObject)Instantiate(lurePrefab, lureSpawnPosition, Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0));
        objLure.transform.parent = mapPointsContainer.transform;

        var lurePoint = objLure.GetComponent<LurePoint>();
        lurePoint.SetLure(userLure);

        lures.Add(lurePoint);
        // Adding to the grid here pairs with RemoveFromMapGrid in OnRemoveLure.
        MapPointSpawnController.Get.AddToMapGrid(lurePoint);
    }
}
