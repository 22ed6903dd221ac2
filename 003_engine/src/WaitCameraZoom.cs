using UnityEngine;
using engine.operations;
using engine.unity;

/// <summary>
/// Drives the camera zoom itself each frame, toward the target distance, and completes once it is
/// within 1 unit.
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
		// At 60 fps this is about 70/60 ≈ 1.17 units per frame, close to the 1-unit completion
		// band.
		cameraController.Zoom (Time.smoothDeltaTime * 70f * sign);
		if (Mathf.Abs (cameraController.CurretnOffsetPositionDistance - zoom) < 1f) {
			Complete ();
		}
	}
}
