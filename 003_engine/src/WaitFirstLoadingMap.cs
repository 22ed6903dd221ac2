/*
 * Operation that completes once the player's shared data clears isBlockAsmUpdateMapByFirstLoading.
 * It polls the flag on every MainUpdate after Execute, and Result removes that handler.
 */
using engine.operations;
using engine.unity;

public class WaitFirstLoadingMap : Operation
{	
	private ProcessSharedData _sharedData;
	
	
	public WaitFirstLoadingMap ()
	{
		_sharedData = MonoSingleton<MapUnitsController>.Get.MyPlayer.GetComponent<PlayerComponents>().playerControlController.SharedData;
	}
	
	
	protected override void Execute ()
	{
		// If the flag is already clear, the operation completes at once without subscribing.
		if (!_sharedData.isBlockAsmUpdateMapByFirstLoading) {
			Complete ();
			return;
		}

		engine.events.DependSceneEvent<engine.events.MainUpdate>.GlobalSubscribe (OnUpdate, false);
	}
	
	
	protected override void Result ()
	{
		engine.events.DependSceneEvent<engine.events.MainUpdate>.GlobalUnsubscribe (OnUpdate);
	}
	
	
	private void OnUpdate ()
	{
		if (!_sharedData.isBlockAsmUpdateMapByFirstLoading) {
			Complete ();
		}
	}
}
