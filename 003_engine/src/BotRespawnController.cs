using engine.controllers;

/// <summary>
/// Keeps the fight's bots on the map: one at the start, and a new one each time a bot is removed.
/// </summary>
public sealed class BotRespawnController
{
    public void Init()
    {
        MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_ENEMY_PLAYER, this.RemoveBot);
        RespawnUnitsController.Get.RespawnBot();
    }

    public void Release()
    {
        MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_ENEMY_PLAYER, this.RemoveBot);
    }

    /// <summary>
    /// Bots are replaced only during a fight.
    /// </summary>
    private void RemoveBot(MapUnitsController.MapUnitsEventArgs obj)
    {
        if (AppStateController.Get.CurrentState == AppStateController.States.IN_FIGHT)
        {
            RespawnUnitsController.Get.RespawnBot();
        }
    }
}
