using UnityEngine;
using engine.operations;
using engine.unity;

/// <summary>
/// Finds a creature between the interaction and visible distances from the player, spawning one if
/// none qualifies, and hands it to the callback.
/// </summary>
public class WaitMapMonsSpawned : Operation
{
	private System.Action<Transform> onTargetFound;
	private Transform target;
	private Transform player;
	private Camera playerCamera;
	private bool complete;
	
	
	public WaitMapMonsSpawned (System.Action<Transform> callback)
	{
		onTargetFound = callback;
		player = MonoSingleton<MapUnitsController>.Get.MyPlayer;
		playerCamera = player.GetComponent<PlayerCameraController>().PlayerCamera;
	}
	
	
	protected override void Execute ()
	{
		// Existing creatures are checked first; a match completes before any subscription or
		// spawn.
		if (MonoSingleton<MapUnitsController>.Get.ListPixelmon.Count > 0) {
			foreach (var mon in MonoSingleton<MapUnitsController>.Get.ListPixelmon) {
				if (CheckMon (mon)) {
					return;
				}
			}
		}
		MonoSingleton<MapUnitsController>.Get.Subscribe (MapUnitsController.EventType.INIT_PIXELMON, OnMapMonSpawned);
		var position = player.position;
		// x and z are offset from the player by 1–3 units beyond minInteractionMonDistance.
		position.x += Random.Range (MapPointSpawnController.minInteractionMonDistance + 1f, MapPointSpawnController.minInteractionMonDistance + 3f); 
		position.z += Random.Range (MapPointSpawnController.minInteractionMonDistance + 1f, MapPointSpawnController.minInteractionMonDistance + 3f);
		var list = ArtikulController.Get.GetPixelmonsByRarity (RarityType.COMMON);
		// A random creature id of COMMON rarity is used for the spawned creature.
		int firstMonId = list [Random.Range(0,list.Count)].id;
		MonoSingleton<MapPointSpawnController>.Get.SpawnPixelMonInSectionWithPos (firstMonId, 0, 0, position);
	}
	
	
	protected override void Result ()
	{
		MonoSingleton<MapUnitsController>.Get.Unsubscribe (MapUnitsController.EventType.INIT_PIXELMON, OnMapMonSpawned);
	}


	private void OnMapMonSpawned (MapUnitsController.MapUnitsEventArgs args)
	{
		CheckMon (args.Unit.transform);
	}

	
	private bool CheckMon (Transform mon)
	{
		// The flag keeps the callback from firing twice if another spawn event arrives.
		if (complete) {
			return true;
		}
		// Creatures are only accepted while the map screen is active and no window is open;
		// minVisibleMonDistance is squared, so the distance is compared squared with it.
		if (MapScreen.Get.IsActive && engine.unity.WindowController.Get.ShowWindowsCount == 0) {
			float distance = engine.helpers.Vector3Extension.GetFlatDistance (player.position, mon.position);
			if (distance > MapPointSpawnController.minInteractionMonDistance && distance * distance < MapPointSpawnController.minVisibleMonDistance) {
				complete = true;
				onTargetFound.Invoke (mon);
				Complete ();
				return true;
			}
		}
		return false;
	}
}
