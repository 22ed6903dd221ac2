/*
 * Runs the classic race mode on top of the base fight flow. StartFight subscribes to the
 * freeze-end and race-end time events, registers both time points from the mode settings, and
 * starts the bots and the local player. Only after that does it start the time controller's
 * dispatch. When the freeze ends, the master client closes the room and bonuses are ensured; when
 * race time runs out, the kill-cam screen is shown. Release undoes the subscriptions and releases
 * both respawn controllers.
 */
using System;
using UnityEngine;

using ActionStreetMap.Core;

public sealed class ProcessClassicRaceModeFight : ProcessBaseModeFight
{
    public ProcessClassicRaceModeFight(MapData mapData) : base(mapData)
    {

    }

    public override void Init()
    {
        base.Init();
    }

    public override void Release()
    {
        this.ReleaseTimeEvents();
        this.PlayerRespawnController.Release();
        this.BotRespawnController.Release();
    }

    public override void StartFight()
    {
        this.InitTimePoints();
        
        this.BotRespawnController.Init();
        this.PlayerRespawnController.RespawnPlayer();

        FightController.Get.TimeController.StartDispatch();
    }

    public override void ResumeFight()
    {
        // Resuming only respawns the local player and leaves the time points and bots as they are.
        this.PlayerRespawnController.RespawnPlayer();
    }

    public override MapRewardData GetMapRewardData(int photonId)
    {
        var rewards = Mapdata.mapRewards;
        return null;
    }

    #region INIT TIME POINTS

    private void InitTimePoints()
    {
        this.InitTimeEvents();

        // The freeze ends at limitStartTime and the race ends at limitTime, both taken from
        // modeSettings.
        FightController.Get.TimeController.RegisterTimePoint(FightTimeController.EventType.EndFreeze, this.Mapdata.modeSettings.limitStartTime, 0);
        FightController.Get.TimeController.RegisterTimePoint(FightTimeController.EventType.EndRace, this.Mapdata.modeSettings.limitTime, 0);
    }

    #endregion

    #region TIME EVENTS

    private void InitTimeEvents()
    {
        FightTimeController.Subscribe(FightTimeController.EventType.EndFreeze, this.OnEndPlayerFreeze);
        FightTimeController.Subscribe(FightTimeController.EventType.EndRace, this.OnEndTimeRace);
    }

    private void ReleaseTimeEvents()
    {
        FightTimeController.Unsubscribe(FightTimeController.EventType.EndFreeze, this.OnEndPlayerFreeze);
        FightTimeController.Unsubscribe(FightTimeController.EventType.EndRace, this.OnEndTimeRace);
    }

    private void OnEndPlayerFreeze(FightTimeController.TimePointData pointData)
    {
        // Only the master client closes the room and hides it from listings, so nobody can join
        // once the freeze is over.
        if(PhotonNetwork.isMasterClient)
        {
            //закрываем комнату для входящих
            PhotonNetwork.room.open = false;
            PhotonNetwork.room.visible = false;
        }

        BonusMapController.Get.EnsureCreated();
    }

    private void OnEndTimeRace(FightTimeController.TimePointData pointData)
    {
        KillCamScreen.Get.Show();
    }
    #endregion
}
