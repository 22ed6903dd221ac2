/*
 * Base class for a fight mode. It owns the player and bot respawn controllers, the fight
 * statistics and the map data, and it loads the map's scene before handing control to StartFight.
 * CreateProcessFightMode picks the subclass from the map's mode type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using ActionStreetMap.Core;

using engine.operations;

public abstract class ProcessBaseModeFight
{
    public StatisticsFight StatisticsFight = new StatisticsFight();

    public ProcessBaseModeFight(MapData mapData)
    {
        this.PlayerRespawnController = new PlayerRespawnController();
        this.BotRespawnController = new BotRespawnController();

        this.Mapdata = mapData;
    }

    public PlayerRespawnController PlayerRespawnController
    {
        get;
        private set;
    }

    public BotRespawnController BotRespawnController
    {
        get;
        private set;
    }
    
    public MapData Mapdata
    {
        get;
        private set;
    }

    public static ProcessBaseModeFight CreateProcessFightMode(MapData mapData)
    {
        // Only CLASSIC_RACE is listed, and any other mode type reaches the same
        // ProcessClassicRaceModeFight after the switch.
        switch (mapData.modeType)
        {
            case MapData.ModeType.CLASSIC_RACE:
                return new ProcessClassicRaceModeFight(mapData);
        }

        return new ProcessClassicRaceModeFight(mapData);
    }

    public virtual void Init()
    {
        this.LoadFightScene();
    }

    public abstract void Release();

    public abstract void StartFight();
    public abstract void ResumeFight();
    
    public abstract MapRewardData GetMapRewardData(int photonId);

    #region LOAD FIGHT SCENE

    private void LoadFightScene()
    {
        // Photon message handling is paused during the load so incoming network messages are not
        // processed in a half-loaded scene. It resumes only after StartFight has run.
        PhotonNetwork.isMessageQueueRunning = false;

        // The three steps run in order: start loading the scene, wait until it has loaded, then
        // start the fight, resume messages and hide the loading window.
        SeveralOperations loadSceneOperation = new SeveralOperations(
            new ActionOperation(() =>
            {
                SceneManager.LoadScene(this.Mapdata.mapData.sceneName);
            }),
            new WaitLoadSceneOperation(this.Mapdata.mapData.sceneName),
            new ActionOperation(() =>
            {
                this.StartFight();
                PhotonNetwork.isMessageQueueRunning = true;
                LoadingWindow.HideWindow();
            })
        );

        engine.operations.OperationsManager.Get.Add(loadSceneOperation);
    }
    #endregion
}
