using UnityEngine;
using engine.operations;
using engine.unity;

/// <summary>
/// Drives the camera zoom itself each frame, toward the target distance, and completes once it is
/// within 1 unit of it or past it.
/// </summary>
public class WaitCameraZoom : Operation
{
	private float zoom;
	private float zoomStart;
	private PlayerCameraController cameraController;
	private float sign;
	
	
	public WaitCameraZoom (float zoom)
	{
		this.zoom = zoom;
		cameraController = MonoSingleton<MapUnitsController>.Get.MyPlayer.GetComponent<PlayerCameraController>();
		zoomStart = cameraController.CurretnOffsetPositionDistance;
		// Direction is fixed at construction from the distance at that moment, so a camera moved
		// before Execute can overshoot.
		sign = Mathf.Sign (zoom - zoomStart);
	}
	
	
	protected override void Execute ()
	{
		engine.events.DependSceneEvent<engine.events.MainUpdate>.GlobalSubscribe (OnUpdate, false);
	}
	
	
	protected override void Result ()
	{
		engine.events.DependSceneEvent<engine.events.MainUpdate>.GlobalUnsubscribe (OnUpdate);
	}
	
	
	private void OnUpdate ()
	{
		// At 60 fps this is about 70/60 ≈ 1.17 zoom units per frame; a step that jumps over the
		// 1-unit band still ends the operation, since the distance is then past the target.
		cameraController.Zoom (Time.smoothDeltaTime * 70f * sign);
		if ((cameraController.CurretnOffsetPositionDistance - zoom) * sign > -1f) {
			Complete ();
		}
	}
}
