/*
 * Collects respawn points from the loaded scene and spawns networked players and bots at random
 * points among them. On Init, every object tagged with the respawn tag is sorted into one of three
 * lists by the MapRespawnType on its RespawnUnitsConfigurator. RespawnPlayer creates the local
 * player through Photon and returns its view id. RespawnBot creates a random bot from the current
 * map's bot list as a scene object.
 */
using System.Collections.Generic;
using engine.unity;
using System.IO;
using UnityEngine;


public sealed class RespawnUnitsController : MonoSingleton<RespawnUnitsController>
{
    public List<Transform> ListMyCommandRespawn = new List<Transform>();
    public List<Transform> ListEnemyCommandRespawn = new List<Transform>();
    public List<Transform> ListEnemyAIRespawn = new List<Transform>();

    protected override void Init()
    {
        this.InitRespawn();
    }

    #region INIT RESPAWN

    private void InitRespawn()
    {
        GameObject[] respawnPoints = GameObject.FindGameObjectsWithTag(LayerDefinitions.RespawnPointTag);
        // A scene without tagged points leaves all three lists empty, and both respawn methods
        // then spawn nothing.
        if (respawnPoints.Length == 0)
        {
            return;
        }

        for (int i = 0; i < respawnPoints.Length; i++)
        {
            var comp = respawnPoints[i].GetComponent<RespawnUnitsConfigurator>();
            // Tagged objects without a configurator are ignored.
            if (comp == null)
            {
                continue;
            }

            switch (comp.RespawnType)
            {
                case MapRespawnType.MY_COMMAND:
                    this.ListMyCommandRespawn.Add(respawnPoints[i].transform);
                    break;
                case MapRespawnType.ENEMY_COMMAND:
                    this.ListEnemyCommandRespawn.Add(respawnPoints[i].transform);
                    break;
                case MapRespawnType.ENEMY_AI:
                    this.ListEnemyAIRespawn.Add(respawnPoints[i].transform);
                    break;
            }
        }
    }
    
    #endregion

    #region RESPAWN PLAYER

    public int RespawnPlayer()
    {
        // -1 means nothing was spawned: either the local player already exists or there is no
        // own-team spawn point.
        if (MapUnitsController.Get.MyPlayer != null)
        {
            return -1;
        }
        if (this.ListMyCommandRespawn.Count == 0)
        {
            return -1;
        }

        // The int overload excludes its max, so three points give index 0, 1 or 2.
        Transform spawnTransform = this.ListMyCommandRespawn[UnityEngine.Random.Range(0, this.ListMyCommandRespawn.Count)];

        GameObject player = PhotonNetwork.Instantiate(Path.Combine(PrefabDefinitions.PathToPlayer, "PlayerOnMap"),
           spawnTransform.position, spawnTransform.rotation, 0);

        // The returned id is the new object's PhotonView.viewID.
        return player.GetComponent<PhotonView>().viewID;
    }
    #endregion

    #region RESPAWN BOT

    public void RespawnBot()
    {
        if (ListEnemyAIRespawn.Count == 0)
        {
            return;
        }
        if (FightController.Get.ProcessModeFight.Mapdata.botIDs.Count == 0)
        {
            return;
        }

        Transform spawnTransform = this.ListEnemyAIRespawn[UnityEngine.Random.Range(0, this.ListEnemyAIRespawn.Count)];
        // Bot ids come from the running fight's map data and are used as keys into
        // NPCDataStorageData.
        int idBot = FightController.Get.ProcessModeFight.Mapdata.botIDs[UnityEngine.Random.Range(0, FightController.Get.ProcessModeFight.Mapdata.botIDs.Count)];
        NPCData npcData = NPCDataStorageData.Get.Data[idBot];

        // InstantiateSceneObject creates a Photon object owned by the room rather than by this
        // client.
        GameObject npcCar = PhotonNetwork.InstantiateSceneObject(Path.Combine(PrefabDefinitions.PathToBotCars, npcData.prefabName),
           spawnTransform.position, spawnTransform.rotation, 0, null);
    }
    #endregion
}
