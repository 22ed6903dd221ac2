/*
 * Places chests on the level once, when the singleton initialises, and only on the Photon master
 * client and only if the scene has objects tagged as bonus spawn points. Each tagged BonusMapPoint
 * is matched to the map's chest spawn groups by groupId and object name. It then gets its delay
 * and candidate chest list and is collected under its group. Each group spawns a random number of
 * chests, between its min and max counts, on randomly chosen points, and picks each chest by
 * weighted chance. Chests also call SpawnBonusOnMap when they are destroyed, and it creates
 * networked scene objects just as SpawnChestOnMap does.
 */
using System.Collections.Generic;
using engine.helpers;
using engine.unity;
using System.IO;
using UnityEngine;

public class BonusMapController : MonoSingleton<BonusMapController>
{
    private Dictionary<GroupChestSpawnPoint, List<BonusMapPoint>> _spawnPoints = new Dictionary<GroupChestSpawnPoint, List<BonusMapPoint>>();

    public BonusMapController()
    {

    }

    protected override void Init()
    {
        InitSpawnPoints();
    }

    private void InitSpawnPoints()
    {
        var gos = GameObject.FindGameObjectsWithTag(LayerDefinitions.SpawnBonusMapTag);
        if (gos.Length == 0)
            return;

        // Only the master client spawns, so each chest is created once for the room and reaches
        // the other clients through Photon.
        if (!PhotonNetwork.isMasterClient)
            return;

        var mapdata = FightController.Get.ProcessModeFight.Mapdata;

        foreach (GameObject go in gos)
        {
            var bonusMapPoint = go.GetComponent<BonusMapPoint>();
            foreach (var groupSpawnPoint in mapdata.groupsChestSpawnPoint) //текущая группа чекцов для спавна
            {
                //сравниваем теги разных уровней
                if (bonusMapPoint.groupId.Equals(groupSpawnPoint.group_tag))
                {
                    //проходим по чекцам на карте
                    foreach (var chestSpawn in groupSpawnPoint.list_spawn_point)
                    {
                        //сравниваем имя обьекта на карте
                        if (!bonusMapPoint.name.Equals(chestSpawn.prefab_name))
                            continue;

                        bonusMapPoint.delay = chestSpawn.delay;
                        // Replaced rather than appended, so the point keeps only the chest list of
                        // the spawn entry it matched last.
                        bonusMapPoint.chestSpawntData = new List<ChestSpawnData>();

                        //заполняем для рандомного спавна чекцов информацию по айдишникам чекцов
                        foreach (var chest_spawn_id in chestSpawn.chest_spawn_ids)
                        {
                            // Every id in chest_spawn_ids is looked up directly as a key of the
                            // storage data.
                            var chestData = ChestBuyStorageData.Get.Data[chest_spawn_id];
                            bonusMapPoint.chestSpawntData.Add(chestData);
                        }               

                        //вся логика на кол-во чекцов на карте в зависимости от групп
                        if (_spawnPoints.ContainsKey(groupSpawnPoint))
                            _spawnPoints[groupSpawnPoint].Add(bonusMapPoint);
                        else
                        {
                            _spawnPoints.Add(groupSpawnPoint, new List<BonusMapPoint>());
                            _spawnPoints[groupSpawnPoint].Add(bonusMapPoint);
                        }
                    }
                }
            }
        }

        foreach (var keyPair in _spawnPoints)
        {
            // Unity's integer Random.Range leaves out the upper bound, so the +1 makes
            // max_chest_count reachable. Min 1 and max 3 give 1, 2 or 3.
            int cnt = UnityEngine.Random.Range(keyPair.Key.min_chest_count, keyPair.Key.max_chest_count+1);

            var spawnPoints = keyPair.Value; //листок с разными уровнями чекцов
            // Because the list is shuffled first, taking the first cnt points picks a random
            // subset. When cnt is at least the number of points in the group, every point spawns.
            spawnPoints.Shuffle();

            for (int i = 0; i < Mathf.Min(cnt, spawnPoints.Count); i++) //рандомное кол-во чекцов для спавна
            {
                int fullChance = 0; //полный шанс

                //количество шансов выпадений ченцов из списка
                for (int j = 0; j < spawnPoints[i].chestSpawntData.Count; j++)
                {
                    fullChance += spawnPoints[i].chestSpawntData[j].chance;
                }

                // Weighted pick: chances 10 and 30 give fullChance 40. For rnd 25, subtracting 10
                // leaves 15 and subtracting 30 leaves -15, so the second chest is chosen, as it is
                // for any rnd from 10 to 39. If every chance is 0, rnd never drops below 0 and the
                // point spawns nothing.
                var rnd = UnityEngine.Random.Range(0, fullChance);
                for (int j = 0; j < spawnPoints[i].chestSpawntData.Count; j++)
                {
                    rnd -= spawnPoints[i].chestSpawntData[j].chance;
                    if (rnd<0)
                    {
                        SpawnChestOnMap(spawnPoints[i].chestSpawntData[j].chestOnMapId, spawnPoints[i].transform.position, spawnPoints[i].delay);
                        break;
                    }
                        

                }
            }
        }
    }
    



    //MAP BONUS

    


    //spawn bonus on map from level
    public BonusConfigurator SpawnBonusOnMap(int bonusOnMapDataId, Vector3 pos)
    {
        var bonusOnMapData = ArtikulController.Get.getBonusOnMapData(bonusOnMapDataId);
        var go = PhotonNetwork.InstantiateSceneObject(Path.Combine(PrefabDefinitions.PathToBonusOnMap, bonusOnMapData.prefabName),
            pos, Quaternion.identity, 0, null);

        return go.GetComponent<BonusConfigurator>();
    }


    //chest spawn

    public void SpawnChestOnMap(int chestOnMapDataId, Vector3 pos, int delay)
    {
        var chestOnMapData = ChestOnMapStorageData.Get.GetObjectByKey(chestOnMapDataId);

        var go = PhotonNetwork.InstantiateSceneObject(Path.Combine(PrefabDefinitions.PathToChestOnMap, chestOnMapData.prefabName), pos, Quaternion.identity, 0, null);

        var chestConfigurator = go.GetComponent<ChestConfigurator>();
        // The activation moment is absolute, the current Utility.Time plus delay, so clients
        // receive a fixed time rather than a countdown.
        chestConfigurator.SyncCreateChest(chestOnMapDataId, Utility.Time + delay);
    }
}
