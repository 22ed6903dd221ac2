/*
 * Spawns the local player and, once subscribed, shows the kill-cam screen when that player is
 * removed during a fight.
 */
using System;

using UnityEngine;

using ActionStreetMap.Core;

using engine.controllers;
using engine.unity;

public sealed class PlayerRespawnController
{
    public int myPhotonID;

    public void Release()
    {
        MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_MY_PLAYER, this.RemovePlayer);
    }

    private void RemovePlayer(MapUnitsController.MapUnitsEventArgs obj)
    {
        if (AppStateController.Get.CurrentState == AppStateController.States.IN_FIGHT)
        {
            KillCamScreen.Get.Show();
        }
    }

    public void RespawnPlayer()
    {
        // This holds -1 when RespawnUnitsController finds a player already present or no spawn
        // points. The subscription pairs with the one undone in Release.
        myPhotonID = RespawnUnitsController.Get.RespawnPlayer();
        MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_MY_PLAYER, this.RemovePlayer);
    }
}
