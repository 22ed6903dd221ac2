/*
 * Tracks tile loads in progress to drive a loading indicator. Each TILE_LOAD_START raises a
 * counter and each TILE_CREATE lowers it. The first start shows the indicator and sends a global
 * loading-started event. Reaching zero hides the indicator and sends loading-finished, but only
 * after a three-second wait.
 */
using UnityEngine;
using ActionStreetMap.Core;
using ActionStreetMap.Core.Locations;
using engine.controllers;
using engine.events;
using engine.helpers;
using engine.unity;
using engine.system;

public class TileLoadIndicatorController : MonoSingleton<TileLoadIndicatorController>
{
    private int _counter;

    protected override void Init()
    {
        ASMController.Subscribe(ASMController.EventType.TILE_LOAD_START, OneEnableIndicator);
        ASMController.Subscribe(ASMController.EventType.TILE_CREATE, OneDisableIndicator);
    }

   

    protected override void OnDestroy()
    {
        ASMController.Unsubscribe(ASMController.EventType.TILE_LOAD_START, OneEnableIndicator);
        ASMController.Unsubscribe(ASMController.EventType.TILE_CREATE, OneDisableIndicator);
    }

    void OneEnableIndicator(BaseASMEventData obj)
    {
        if (TileLoadIndicator.Get != null)
        {
            // Green marks loading through the reserved URL and white any other, and the colour is
            // set on every start.
            TileLoadIndicator.Get.SetIndicatorColor(ASMController.Get.IsReservedUsingUrl ? Color.green : Color.white);
        }

        ++_counter;
        if (_counter == 1)
        {
            if (TileLoadIndicator.Get != null)
            {
                TileLoadIndicator.Get.SetIndicatorVisible(true);
            }

            var args = ChangeMapLoadingStateEventArgs.CacheEvent;
            args.isStart = true;
            DependSceneEvent<ChangeMapLoadingStateEvent, 
                ChangeMapLoadingStateEventArgs>.GlobalDispatch(args);
        }
    }

    void OneDisableIndicator(BaseASMEventData obj)
    {
        // Decrements and then clamps, so extra creates leave the counter at 0 instead of going
        // negative.
        _counter = Mathf.Max(0, --_counter);
        if (_counter == 0)
        {
            StartCoroutine(DisableIndicator());
        }
    }

    System.Collections.IEnumerator DisableIndicator()
    {
        yield return new WaitForSeconds(3f);
        // Checked again after the wait. For example, a load started within the three seconds
        // leaves the counter at 1, so the indicator stays and no finish event is sent.
        if (_counter == 0)
        {
            if (TileLoadIndicator.Get != null)
            {
                TileLoadIndicator.Get.SetIndicatorVisible(false);
            }

            var args = ChangeMapLoadingStateEventArgs.CacheEvent;
            args.isStart = false;
            DependSceneEvent<ChangeMapLoadingStateEvent, 
                ChangeMapLoadingStateEventArgs>.GlobalDispatch(args);
        }
    }
}
