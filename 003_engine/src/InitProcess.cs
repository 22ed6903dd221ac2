/*
 * Passes the shared player data to the base process on Init, then checks the player type; the
 * per-frame Update is empty.
 */
using engine.controllers.movement;
using UnityEngine;

public sealed class InitProcess : BaseProcess
{
    public override void Init(ProcessSharedData data)
    {
        base.Init(data);
        InitByPlayerType();
    }

    public override void Update()
    {}

    private void InitByPlayerType()
    {
        if (_data.typePlayer == ProcessSharedData.TypePlayer.My)
        {
        }
    }
}
