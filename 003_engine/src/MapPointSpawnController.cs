/*
 * Spawns and tracks four kinds of map points (pixelmon, trainers, game points and ad points) per
 * map tile, and drives their per-frame visibility and an enemy portal sequence. A tile activation
 * event starts one spawn coroutine per category for the tile's "x_y" key. Each coroutine gets a
 * target set from BonusController (a fixed count for ads), instantiates one prefab per second, and
 * registers it with the shared MapGridRegistrator until the target is met or the grid refuses.
 * Removal events shrink a section's list and restart its coroutine once it falls to a fraction of
 * the target, and tile deactivation destroys everything in the section. Update runs the enemy
 * portal state, then refreshes the visibility of every point in allMapPoints.
 */
using UnityEngine;

using System.Collections;

using System.Linq;
using System.Collections.Generic;

using engine.unity;
using engine.events;
using engine.system;

using DG.Tweening;
using Random = UnityEngine.Random;
using ActionStreetMap.Core;
using ActionStreetMap.Core.MapCss.Domain;
using ActionStreetMap.Core.Scene;

public class MapPointSpawnController : MonoSingleton<MapPointSpawnController>
{
	/// <summary>
	/// max distance of spawn mobs radius 11 sections
	/// </summary>
	public const float skyRadius = 140625;

	#region modules

	/// <summary>
	/// Shared by all four categories and by AddToMapGrid. It is re-initialised with the current
	/// tile size by AddToMapGrid and by each spawn coroutine that has to look up the container
	/// first.
	/// </summary>
	private MapGridRegistrator mapGrid = new MapGridRegistrator();

	/// <summary>
	/// Per section key "x_y", the live points of one category. A key's presence marks the section
	/// as populated: OnTileActivate skips filling it, and a running spawn loop stops once
	/// OnTileDeactivate removes it.
	/// </summary>
	private Dictionary<string, List<MapGamePoint>> monInSections = new Dictionary<string, List<MapGamePoint>>();
	/// <summary>
	/// Per section key, the target count from the latest spawn pass. Removal handlers compare the
	/// remaining list size against a fraction of it, and they return early when the key is absent.
	/// </summary>
	private Dictionary<string, int> monInSectionsRegistration = new Dictionary<string, int>();
	private Dictionary<string, List<MapGamePoint>> trainerInSections = new Dictionary<string, List<MapGamePoint>>();
	private Dictionary<string, int> trainerInSectionsRegistration = new Dictionary<string, int>();
	private Dictionary<string, List<MapGamePoint>> gameInSections = new Dictionary<string, List<MapGamePoint>>();
	private Dictionary<string, int> gameInSectionsRegistration = new Dictionary<string, int>();
	private Dictionary<string, List<MapGamePoint>> adsInSections = new Dictionary<string, List<MapGamePoint>>();
	private Dictionary<string, int> adsInSectionsRegistration = new Dictionary<string, int>();

	/// <summary>
	/// Every point that gets a MainUpdate call each frame; reordered by distance once every
	/// checkDistanceUpdateCount frames.
	/// </summary>
	private List<MapGamePoint> allMapPoints = new List<MapGamePoint>();
	private HashSet<GameObject> activeMapPoints = new HashSet<GameObject>();

	#endregion

	/// <summary>
	/// Length of the frame cycle shared by updateCounter and GetUpdateNum.
	/// </summary>
	public const int checkDistanceUpdateCount = 15;


	public static float minInteractionMonDistance; // static for increase performance
	/// <summary>
	/// Held squared: a skill radius of 20 is stored as 400.
	/// </summary>
	public static float minVisibleMonDistance; // static for increase performance
	public static bool ignoreDistance = false; // static for increase performance
	/// <summary>
	/// Zero means no cap on the number of visible points in UpdateMapPoints.
	/// </summary>
	private static int maxVisiblePoints; // static for increase performance
	/// <summary>
	/// Counts from 0 to checkDistanceUpdateCount - 1, then wraps; UpdateMapPoints sorts only while
	/// it is 0.
	/// </summary>
	public static long updateCounter { get; private set; }
	private static int currentPointUpdateNum = 0;
	/// <summary>
	/// When false, UpdateMapPoints hides every point.
	/// </summary>
	public static bool enablemobs = true;

	public GameObject mapPointsContainer;

	private Transform playerTransform;
	private float tileSize;

	private TrainerData trainerData;
	private ParticleSystem portalParticle;
	private GameObject portalAnimation;
	private GameObject enemy;
	private bool isActive;

	/// <summary>
	/// Hands out the numbers 0 to 14 in turn, and each read advances the counter. For example,
	/// successive reads can return 13, 14, 0, 1.
	/// </summary>
	public static int GetUpdateNum
	{
		get
		{
			int updateNum = currentPointUpdateNum;
			currentPointUpdateNum++;
			if (currentPointUpdateNum == checkDistanceUpdateCount)
			{
				currentPointUpdateNum = 0;
			}

			return updateNum;
		}
	}

	/// <summary>
	/// Reads both radii from the skill totals of the current cube data, then subscribes to the unit
	/// and tile events that drive spawning and removal.
	/// </summary>
	protected override void Init()
	{
		isActive = true; // activated only at function Init. 
		minInteractionMonDistance = ArtikulController.Get.GetSkill(ArtikulController.Get.GetCubeData().id, SkillId.SKILL_MON_INTERACTIVE_RADIUS).floatValSum;
		float minVisibleMonDistanceSkill = ArtikulController.Get.GetSkill(ArtikulController.Get.GetCubeData().id, SkillId.SKILL_MON_VISIBLE_RADIUS).floatValSum;
		minVisibleMonDistance = minVisibleMonDistanceSkill * minVisibleMonDistanceSkill;

		MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_PIXELMON, OnRemoveMyPixelmon);
		MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_TRAINER, OnRemoveTrainer);
		MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_ADS, OnRemoveAds);
		MapUnitsController.Get.Subscribe(MapUnitsController.EventType.ENEMY_CAMERA_COMPLETE, OnEnemyCameraComplete);

		ASMController.Subscribe(ASMController.EventType.TILE_ACTIVATE, OnTileActivate);
		ASMController.Subscribe(ASMController.EventType.TILE_DEACTIVATE, OnTileDeactivate);
		DependSceneEvent<ApplicationQuitUnityEvent>.GlobalSubscribe(OnApplicationQuit);
	}

	/// <summary>
	/// Mirrors each subscription made in Init, including the application-quit one.
	/// </summary>
	protected override void OnDestroy()
	{
		DependSceneEvent<ApplicationQuitUnityEvent>.GlobalUnsubscribe(OnApplicationQuit);
		MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_PIXELMON, OnRemoveMyPixelmon);
		MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_TRAINER, OnRemoveTrainer);
		MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_ADS, OnRemoveAds);
		MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.ENEMY_CAMERA_COMPLETE, OnEnemyCameraComplete);

		ASMController.Unsubscribe(ASMController.EventType.TILE_ACTIVATE, OnTileActivate);
		ASMController.Unsubscribe(ASMController.EventType.TILE_DEACTIVATE, OnTileDeactivate);
	}
	protected override void OnApplicationQuit()
	{
		isActive = false; // deactivated when application quit for prevent exceptions when quit
	}
	/// <summary>
	/// private - work with local centered coordinates
	/// </summary>
	/// <param name="obj"></param>
	private void OnTileActivate(BaseASMEventData obj)
	{
		// Builds the same "x_y" key format used by every section dictionary; tile 3, -2 gives
		// "3_-2".
		TimeManagerEventData data = obj as TimeManagerEventData;
		string sectionKey = data.indexTileX + "_" + data.indexTileY;

		// A category is filled only if its section has no list yet, so activating a live tile
		// again spawns nothing new.
		if (!monInSections.ContainsKey(sectionKey)) // pixelmons
		{
			FillPixelmonInSection(data.indexTileX, data.indexTileY);
		}

		if (!trainerInSections.ContainsKey(sectionKey)) // trainers
		{
			FillTrainerInSection(data.indexTileX, data.indexTileY);
		}

		if (!gameInSections.ContainsKey(sectionKey)) // games
		{
			FillGameInSection(data.indexTileX, data.indexTileY);
		}

		if (!adsInSections.ContainsKey(sectionKey)) // ads
		{
			FillAdsInSection(data.indexTileX, data.indexTileY);
		}


	}

	private void OnTileDeactivate(BaseASMEventData obj)
	{
		// Skipped after application quit.
		if (!isActive) { return; }
		TimeManagerEventData data = obj as TimeManagerEventData;
		string sectionKey = data.indexTileX + "_" + data.indexTileY;
		// Registration is dropped first. Any removal handler that reaches this section afterwards
		// returns at its registration check instead of starting a refill.
		if (monInSectionsRegistration.ContainsKey(sectionKey))
		{
			monInSectionsRegistration.Remove(sectionKey);
		}
		if (monInSections.ContainsKey(sectionKey))
		{
			// Destroys each point of the section. Removing the list key afterwards ends any spawn
			// coroutine for this section at its next loop check.
			for (int i = 0; i < monInSections[sectionKey].Count; i++)
			{
				monInSections[sectionKey][i].DestroyMapGamePoint();
			}
			monInSections.Remove(sectionKey);
		}
		if (trainerInSectionsRegistration.ContainsKey(sectionKey))
		{
			trainerInSectionsRegistration.Remove(sectionKey);
		}
		if (trainerInSections.ContainsKey(sectionKey))
		{
			for (int i = 0; i < trainerInSections[sectionKey].Count; i++)
			{
				trainerInSections[sectionKey][i].DestroyMapGamePoint();
			}
			trainerInSections.Remove(sectionKey);
		}
		if (gameInSectionsRegistration.ContainsKey(sectionKey))
		{
			gameInSectionsRegistration.Remove(sectionKey);
		}
		if (gameInSections.ContainsKey(sectionKey))
		{
			for (int i = 0; i < gameInSections[sectionKey].Count; i++)
			{
				gameInSections[sectionKey][i].DestroyMapGamePoint();
			}
			gameInSections.Remove(sectionKey);
		}
		if (adsInSectionsRegistration.ContainsKey(sectionKey))
		{
			adsInSectionsRegistration.Remove(sectionKey);
		}
		if (adsInSections.ContainsKey(sectionKey))
		{
			for (int i = 0; i < adsInSections[sectionKey].Count; i++)
			{
				adsInSections[sectionKey][i].DestroyMapGamePoint();
			}
			adsInSections.Remove(sectionKey);
		}
	}

	/// <summary>
	/// Re-initialises the grid with the current tile size, then files the point under the tile
	/// nearest its world position. Convert.ToInt32 rounds halves to even: with a tile size of 100,
	/// x = 250 gives 2 and x = 350 gives 4.
	/// </summary>
	public void AddToMapGrid(MapGamePoint mgp)
	{
		tileSize = ASMController.Get.TileSize;
		mapGrid.Init(tileSize);
		int x = System.Convert.ToInt32(mgp.transform.position.x / ASMController.Get.TileSize);
		int z = System.Convert.ToInt32(mgp.transform.position.z / ASMController.Get.TileSize);
		string coord = x + "_" + z; // local key for mgp.
		mapGrid.Add(mgp.transform, coord, true);
	}

	public void RemoveFromMapGrid(MapGamePoint mgp)
	{
		mapGrid.Remove(mgp.transform);
	}

	/// <summary>
	/// Lets the grid process its registrations once per frame, after all Update calls.
	/// </summary>
	void LateUpdate()
	{
		mapGrid.Update();
	}

	#region Trainer

	/// <summary>
	/// Points added here take part in the distance sort and the visibility pass of UpdateMapPoints.
	/// </summary>
	public void AddToAll(MapGamePoint mp)
	{
		allMapPoints.Add(mp);
	}

	public void RemoveFromAll(MapGamePoint mp)
	{
		allMapPoints.Remove(mp);
	}

	/// <summary>
	/// Kept as a set, so adding the same object twice stores it once.
	/// </summary>
	public void AddToActive(GameObject mp)
	{
		activeMapPoints.Add(mp);
	}

	public void RemoveFromActive(GameObject mp)
	{
		activeMapPoints.Remove(mp);
	}

	/// <summary>
	/// Removes a trainer from the grid and its section list. It refills the section once no more
	/// than half of the target remains: with a target of 4, a refill starts when 2 are left.
	/// Sections with no registration, such as deactivated ones, are ignored.
	/// </summary>
	private void OnRemoveTrainer(MapUnitsController.MapUnitsEventArgs obj)
	{
		if (!isActive)
			return;

		MapGamePoint trainerPoint = obj.Unit.GetComponent<MapGamePoint>();

		mapGrid.Remove(trainerPoint.transform);

		string sectionKey = trainerPoint.SectionCoordX + "_" + trainerPoint.SectionCoordZ;

		if (!trainerInSectionsRegistration.ContainsKey(sectionKey))
			return;
		trainerInSections[sectionKey].Remove(trainerPoint);

		if (trainerInSections[sectionKey].Count <= trainerInSectionsRegistration[sectionKey] * 0.5f)
		{
			FillTrainerInSection((int)trainerPoint.SectionCoordX, (int)trainerPoint.SectionCoordZ);
		}
	}

	/// <summary>
	/// Creates the section list before starting the coroutine, because the coroutine's loop runs
	/// only while that key exists.
	/// </summary>
	private void FillTrainerInSection(int i, int j)
	{
		string sectionKey = i + "_" + j;
		if (!trainerInSections.ContainsKey(sectionKey))
		{
			trainerInSections[sectionKey] = new List<MapGamePoint>();
		}
		StartCoroutine(SpawnTrainers(i, j));
	}

	private IEnumerator SpawnTrainers(int i, int j)
	{
		// Waits a single frame when the player is missing; it does not wait until the player
		// appears.
		if (MapUnitsController.Get.MyPlayer == null)
		{
			yield return null;
		}
		// On first use, finds the container by tag and sets up the grid before any prefab is
		// parented to it.
		if (mapPointsContainer == null)
		{
			mapPointsContainer = GameObject.FindWithTag("MonContainer");
			tileSize = ASMController.Get.TileSize;
			mapGrid.Init(tileSize);
			yield return null;
		}

		string sectionKey = i + "_" + j;
		// The bonus result maps trainer artikul ids to counts, and each id is repeated in
		// candidates as many times as its count.
		int bonusId = ISystemInfo.Get.IsLowDevice ? SettingsController.Get.SpawnTrainerSmallBonus : SettingsController.Get.SpawnTrainerBonus;
		BonusResult bonusResult = BonusController.Get.ProcessBonus(bonusId);

		List<int> candidates = new List<int>();

		foreach (KeyValuePair<int, int> artikul in bonusResult.artikuls)
		{
			for (int m = 0; m < artikul.Value; m++) //Count of specific trainer
			{
				candidates.Add(artikul.Key);
			}
		}

		// The target is the number of distinct ids, not the sum of counts. For example, {7: 2, 9:
		// 1} gives candidates 7, 7, 9 and a target of 2, so two trainers of id 7 are spawned.
		trainerInSectionsRegistration[sectionKey] = bonusResult.artikuls.Count;

		int count = bonusResult.artikuls.Count;
		int cands = 0;
		// Offset by half a tile from the tile index times the tile size; with a tile size of 100,
		// tile 2 gives 150 on that axis.
		Vector3 sectionPos = new Vector3(i * tileSize - tileSize / 2, 1.05f, j * tileSize - tileSize / 2);

		// The loop stops when the section is deactivated, when the target is reached, or when the
		// grid rejects a point.
		bool isAdd = mapGrid.CanAdd(sectionKey);
		while (trainerInSections.ContainsKey(sectionKey) && trainerInSections[sectionKey].Count < count && isAdd)
		{
			MapGamePoint trainerInSection = SpawnTrainerByID(candidates[cands], i, j, sectionKey);
			cands++;
			// A point rejected by the section grid is destroyed, and the rejection ends the loop.
			// The transform is registered as well, whatever that outcome.
			isAdd = mapGrid.Add(trainerInSection, sectionKey, sectionPos, true);
			mapGrid.Add(trainerInSection.transform, sectionKey, true);
			if (!isAdd)
			{
				trainerInSection.DestroyMapGamePoint();
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Loads the trainer prefab by the data's prefab name and instantiates it at the origin with a
	/// random yaw. It then parents it to the container and appends it to the section list before
	/// returning it.
	/// </summary>
	private MapGamePoint SpawnTrainerByID(int artikulId, int i, int j, string sectionKey)
	{
		TrainerData trainerData = ArtikulController.Get.GetTrainerDataByArtikulId(artikulId);

		string path = System.IO.Path.Combine(PrefabDefinitions.PathToTrainers, trainerData.prefabName);

		GameObject obj = Resources.Load(path) as GameObject;

		GameObject instance = Instantiate(obj, Vector3.zero, Quaternion.Euler(0, Random.Range(0, 360), 0)) as GameObject;

		instance.transform.parent = mapPointsContainer.transform;

		TrainerPoint trainerPoint = instance.GetComponent<TrainerPoint>();

		trainerPoint.SetTrainerData(i, j, trainerData);

		trainerInSections[sectionKey].Add(trainerPoint);

		return trainerPoint;
	}

	#endregion
	#region Game

	/// <summary>
	/// Same rule as OnRemoveTrainer for game points: a refill starts at half the target.
	/// </summary>
	private void OnRemoveGame(MapUnitsController.MapUnitsEventArgs obj)
	{
		if (!isActive)
			return;
		MapGamePoint gamePoint = obj.Unit.GetComponent<MapGamePoint>();

		mapGrid.Remove(gamePoint.transform);

		string sectionKey = gamePoint.SectionCoordX + "_" + gamePoint.SectionCoordZ;

		if (!gameInSectionsRegistration.ContainsKey(sectionKey))
			return;
		gameInSections[sectionKey].Remove(gamePoint);

		if (gameInSections[sectionKey].Count <= gameInSectionsRegistration[sectionKey] * 0.5f)
		{
			FillGameInSection((int)gamePoint.SectionCoordX, (int)gamePoint.SectionCoordZ);
		}
	}

	/// <summary>
	/// The list must exist before SpawnGames starts, for the same reason as in
	/// FillTrainerInSection.
	/// </summary>
	private void FillGameInSection(int i, int j)
	{
		string sectionKey = i + "_" + j;
		if (!gameInSections.ContainsKey(sectionKey))
		{
			gameInSections[sectionKey] = new List<MapGamePoint>();
		}
		StartCoroutine(SpawnGames(i, j));
	}

	/// <summary>
	/// Mirrors SpawnTrainers with the game bonus ids; the target is again the number of distinct
	/// ids.
	/// </summary>
	private IEnumerator SpawnGames(int i, int j)
	{
		if (MapUnitsController.Get.MyPlayer == null)
		{
			yield return null;
		}
		if (mapPointsContainer == null)
		{
			mapPointsContainer = GameObject.FindWithTag("MonContainer");
			tileSize = ASMController.Get.TileSize;
			mapGrid.Init(tileSize);
			yield return null;
		}
		string sectionKey = i + "_" + j;
		int bonusId = ISystemInfo.Get.IsLowDevice ? SettingsController.Get.SpawnGameSmallBonus : SettingsController.Get.SpawnGameBonus;
		BonusResult bonusResult = BonusController.Get.ProcessBonus(bonusId);

		List<int> candidates = new List<int>();

		foreach (KeyValuePair<int, int> artikul in bonusResult.artikuls)
		{
			for (int m = 0; m < artikul.Value; m++) //Count of specific game
			{
				candidates.Add(artikul.Key);
			}
		}

		gameInSectionsRegistration[sectionKey] = bonusResult.artikuls.Count;

		int count = bonusResult.artikuls.Count;
		int cands = 0;
		Vector3 sectionPos = new Vector3(i * tileSize - tileSize / 2, 1.05f, j * tileSize - tileSize / 2);

		bool isAdd = mapGrid.CanAdd(sectionKey);
		while (gameInSections.ContainsKey(sectionKey) && gameInSections[sectionKey].Count < count && isAdd)
		{
			MapGamePoint gameInSection = SpawnGameByID(candidates[cands], i, j, sectionKey);
			cands++;
			isAdd = mapGrid.Add(gameInSection, sectionKey, sectionPos, true);
			mapGrid.Add(gameInSection.transform, sectionKey, true);
			if (!isAdd)
			{
				gameInSection.DestroyMapGamePoint();
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Loads the prefab from the path stored in the game data itself, not from a combined folder
	/// path.
	/// </summary>
	private MapGamePoint SpawnGameByID(int artikulId, int i, int j, string sectionKey)
	{
		Debug.Log(artikulId.ToString());
		MiniGameData gameData = ArtikulController.Get.GetGameDataByArtikulId(artikulId);

		string path = gameData.mapPrefab;

		GameObject obj = Resources.Load(path) as GameObject;

		GameObject instance = Instantiate(obj, Vector3.zero, Quaternion.Euler(0, Random.Range(0, 360), 0)) as GameObject;

		instance.transform.parent = mapPointsContainer.transform;

		GamePoint gamePoint = instance.GetComponent<GamePoint>();

		gamePoint.SetGameData(i, j, gameData);

		gameInSections[sectionKey].Add(gamePoint);

		return gamePoint;
	}

	#endregion
	#region Pixelmon

	/// <summary>
	/// Pixelmon refill sooner than the other categories, at three quarters of the target: with a
	/// target of 8, a refill starts once 6 or fewer remain.
	/// </summary>
	private void OnRemoveMyPixelmon(MapUnitsController.MapUnitsEventArgs obj)
	{
		if (!isActive)
			return;
		MapGamePoint pixelMon = obj.Unit.GetComponent<MapGamePoint>();

		mapGrid.Remove(pixelMon.transform);

		string sectionKey = pixelMon.SectionCoordX + "_" + pixelMon.SectionCoordZ;
		if (!monInSectionsRegistration.ContainsKey(sectionKey))
			return;
		monInSections[sectionKey].Remove(pixelMon);

		if (monInSections[sectionKey].Count <= monInSectionsRegistration[sectionKey] * 0.75f)
		{
			FillPixelmonInSection((int)pixelMon.SectionCoordX, (int)pixelMon.SectionCoordZ);
		}
	}

	/// <summary>
	/// The list must exist before SpawnPixelMons starts, or that coroutine ends early.
	/// </summary>
	private void FillPixelmonInSection(int i, int j)
	{
		string sectionKey = i + "_" + j;

		if (!monInSections.ContainsKey(sectionKey))
		{
			monInSections[sectionKey] = new List<MapGamePoint>();
		}
		StartCoroutine(SpawnPixelMons(i, j));
	}

	/// <summary>
	/// Unlike the other spawners, this one quits if the section list is gone after the initial
	/// waits, and its target counts every copy in the candidates.
	/// </summary>
	private IEnumerator SpawnPixelMons(int i, int j)
	{
		if (MapUnitsController.Get.MyPlayer == null)
		{
			yield return null;
		}
		if (mapPointsContainer == null)
		{
			mapPointsContainer = GameObject.FindWithTag("MonContainer");
			tileSize = ASMController.Get.TileSize;
			mapGrid.Init(tileSize);
			yield return null;
		}

		string sectionKey = i + "_" + j;
		if (!monInSections.ContainsKey(sectionKey))
		{
			yield break;
		}

		int bonusId = ISystemInfo.Get.IsLowDevice ? SettingsController.Get.SpawnMonsSmallBonus : SettingsController.Get.SpawnMonsBonus;
		bool calculateGrid = true;

		// Tile 0_0 can use other bonus sets, and a later check overrides an earlier one. Low
		// devices get a trash set. A first-spawn set, which also turns off grid calculation,
		// applies when the first-spawn setting is off or nothing has been caught. Bonus id 10
		// applies when the init-spawn notification flag is set, and SetNotifInitSpawn is called in
		// that case.
		bool isInitSection = sectionKey.Equals("0_0");

		if (isInitSection)
		{
			if (ISystemInfo.Get.IsLowDevice)
			{
				bonusId = SettingsController.Get.SpawnMonsTrashBonus;
			}
			if (!UserController.Get.CurrentUser.settings.firstInitSpawn || UserController.Get.CurrentUser.stats.pokemonsCaught == 0)
			{
				bonusId = SettingsController.Get.FirstSpawnMonsBonus;
				calculateGrid = false;
			}
			if (UserController.Get.CurrentUser.settings.notifInitSpawn)
			{
				UserController.Get.SetNotifInitSpawn();
				bonusId = 10;
				calculateGrid = false;
			}
		}

		BonusResult bonusResult = BonusController.Get.ProcessBonus(bonusId);

		List<int> candidates = new List<int>();

		foreach (KeyValuePair<int, int> mon in bonusResult.artikuls)
		{
			// Hidden creatures are dropped from the candidates, and so from the target below.
			if (CustomContentController.Get.IsHideMon(mon.Key)) { continue; }
			for (int m = 0; m < mon.Value; m++) //Count of specific pixelmon
			{
				candidates.Add(mon.Key);
			}
		}

		// The target is the total of copies left after hidden ids are dropped: {4: 3, 5: 2} with
		// id 5 hidden gives 3.
		int count = candidates.Count;
		monInSectionsRegistration[sectionKey] = count;

		int cands = 0;
		Vector3 sectionPos = new Vector3(i * tileSize - tileSize / 2, 1.05f, j * tileSize - tileSize / 2);

		bool isAdd = mapGrid.CanAdd(sectionKey);
		while (monInSections.ContainsKey(sectionKey) && monInSections[sectionKey].Count < count && isAdd)
		{
			// Spawning pauses, without using up a candidate, until a screen controller exists and
			// the active screen is the init or map screen.
			if (ScreenController.Get == null) { yield return null; continue; }

			var bgs = ScreenController.Get.ActiveScreen as BaseGameScreen;
			if (bgs == null || (bgs.ScreenType != BaseGameScreenType.InitScreen && bgs.ScreenType != BaseGameScreenType.MapScreen)) { yield return null; continue; }

			MapGamePoint monInSection = SpawnPixelMonByID(candidates[cands], i, j, sectionKey);
			cands++;
			// calculateGrid is false only for the first-spawn and notification sets of tile 0_0.
			// Only accepted pixelmon are announced with INIT_PIXELMON.
			isAdd = mapGrid.Add(monInSection, sectionKey, sectionPos, calculateGrid);
			mapGrid.Add(monInSection.transform, sectionKey, true);
			if (!isAdd)
			{
				monInSection.DestroyMapGamePoint();
			}
			else
			{
				MapUnitsController.Get.Dispatch(MapUnitsController.EventType.INIT_PIXELMON, new MapUnitsController.MapUnitsEventArgs { Unit = monInSection.gameObject });
			}
			// On tile 0_0 the map-ready tutorial step plays after the first candidate of each
			// pass, whether or not the grid accepted it.
			if (isInitSection && cands == 1)
			{
				TutorialController.Get.Play(TutorialController.PlayPoint.MAP_READY);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Places a given creature at an exact position. It skips the per-tile grid check and the
	/// target count. A placed creature is announced by INIT_PIXELMON.
	/// </summary>
	public MapGamePoint SpawnPixelMonInSectionWithPos(int id, int i, int j, Vector3 pos)
	{
		string sectionKey = i + "_" + j;
		Vector3 sectionPos = new Vector3(i * tileSize - tileSize / 2, 1.05f, j * tileSize - tileSize / 2);
		// Goes through SpawnPixelMonByID, so the point joins its section list and counts toward
		// that section's target and refill checks.
		MapGamePoint monInSection = SpawnPixelMonByID(id, i, j, sectionKey);
		monInSection.transform.position = pos;
		mapGrid.Add(monInSection.transform, sectionKey, true);
		MapUnitsController.Get.Dispatch(MapUnitsController.EventType.INIT_PIXELMON, new MapUnitsController.MapUnitsEventArgs { Unit = monInSection.gameObject });
		return monInSection;
	}

	/// <summary>
	/// Same loading, parenting and list steps as SpawnTrainerByID, using pixelmon data and prefab
	/// folder.
	/// </summary>
	private MapGamePoint SpawnPixelMonByID(int artikulId, int i, int j, string sectionKey)
	{
		PixelMonData monData = ArtikulController.Get.GetPixelMonDataByArtikulId(artikulId);
		string path = System.IO.Path.Combine(PrefabDefinitions.PathToPixelMons, monData.prefabName);

		GameObject obj = Resources.Load(path) as GameObject;

		GameObject instance = Instantiate(obj, Vector3.zero, Quaternion.Euler(0, Random.Range(0, 360), 0)) as GameObject;

		instance.transform.parent = mapPointsContainer.transform;

		PixelMonPoint monPoint = instance.GetComponent<PixelMonPoint>();

		monPoint.SetPixelMonData(i, j, monData, false);

		monInSections[sectionKey].Add(monPoint);

		return monPoint;
	}


	#endregion
	#region Ads

	/// <summary>
	/// Same half-target refill rule as trainers.
	/// </summary>
	private void OnRemoveAds(MapUnitsController.MapUnitsEventArgs obj)
	{
		if (!isActive)
			return;

		MapGamePoint adsPoint = obj.Unit.GetComponent<MapGamePoint>();

		mapGrid.Remove(adsPoint.transform);

		string sectionKey = adsPoint.SectionCoordX + "_" + adsPoint.SectionCoordZ;

		if (!adsInSectionsRegistration.ContainsKey(sectionKey))
			return;
		adsInSections[sectionKey].Remove(adsPoint);

		if (adsInSections[sectionKey].Count <= adsInSectionsRegistration[sectionKey] * 0.5f)
		{
			FillAdsInSection((int)adsPoint.SectionCoordX, (int)adsPoint.SectionCoordZ);
		}
	}

	private void FillAdsInSection(int i, int j)
	{
		string sectionKey = i + "_" + j;
		if (!adsInSections.ContainsKey(sectionKey))
		{
			adsInSections[sectionKey] = new List<MapGamePoint>();
		}
		StartCoroutine(SpawnAds(i, j));
	}

	private IEnumerator SpawnAds(int i, int j)
	{
		if (MapUnitsController.Get.MyPlayer == null)
		{
			yield return null;
		}
		if (mapPointsContainer == null)
		{
			mapPointsContainer = GameObject.FindWithTag("MonContainer");
			tileSize = ASMController.Get.TileSize;
			mapGrid.Init(tileSize);
			yield return null;
		}

		string sectionKey = i + "_" + j;
		// The ad target is fixed rather than bonus-driven: 3 on low devices, 5 otherwise.
		adsInSectionsRegistration[sectionKey] = ISystemInfo.Get.IsLowDevice ? 3 : 5;

		int count = adsInSectionsRegistration[sectionKey];
		int cands = 0;
		Vector3 sectionPos = new Vector3(i * tileSize - tileSize / 2, 1.05f, j * tileSize - tileSize / 2);

		bool isAdd = mapGrid.CanAdd(sectionKey);
		while (adsInSections.ContainsKey(sectionKey) && adsInSections[sectionKey].Count < count && isAdd)
		{
			MapGamePoint adsInSection = SpawnAds(i, j, sectionKey);
			cands++;
			isAdd = mapGrid.Add(adsInSection, sectionKey, sectionPos, true);
			mapGrid.Add(adsInSection.transform, sectionKey, true);
			if (!isAdd)
			{
				adsInSection.DestroyMapGamePoint();
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Overload that takes the section key; it always loads the AdvertCube prefab.
	/// </summary>
	private MapGamePoint SpawnAds(int i, int j, string sectionKey)
	{
		string path = System.IO.Path.Combine(PrefabDefinitions.PathToAds, "AdvertCube");

		GameObject obj = Resources.Load(path) as GameObject;

		GameObject instance = Instantiate(obj, Vector3.zero, Quaternion.Euler(0, Random.Range(0, 360), 0)) as GameObject;

		instance.transform.parent = mapPointsContainer.transform;

		ADSPoint adsPoint = instance.GetComponent<ADSPoint>();

		adsPoint.SetADS(i, j);

		adsInSections[sectionKey].Add(adsPoint);

		return adsPoint;
	}

	#endregion

	#region enemy
	/// <summary>
	/// Picks a random trainer and keeps its data in trainerData for the later steps. It opens a
	/// portal effect 7 units ahead of the player and 5 units up. SpawnEnemyPlayer runs after 30% of
	/// the particle duration, so a 2-second effect brings the enemy in at 0.6 s.
	/// </summary>
	public void SpawnEnemyPortal()
	{
		List<ArtikulData> trainers = ArtikulController.Get.GetArtikuls(ArtikulType.TRAINER);
		int id = trainers[Random.Range(0, trainers.Count)].id;
		trainerData = ArtikulController.Get.GetTrainerDataByArtikulId(id);

		//load enemy
		string path = System.IO.Path.Combine(PrefabDefinitions.PathToEnemies, trainerData.prefabName);
		GameObject obj = Resources.Load(path) as GameObject;

		//calculate position for portal
		Vector3 position = MapUnitsController.Get.MyPlayer.position + MapUnitsController.Get.MyPlayer.forward * 7;

		//load anim
		path = System.IO.Path.Combine(PrefabDefinitions.PathToFX, "Portal");
		obj = Resources.Load(path) as GameObject;
		position.y += 5;
		portalAnimation = Instantiate(obj, position, Quaternion.identity) as GameObject;
		portalParticle = portalAnimation.GetComponent<ParticleSystem>();

		Invoke("SpawnEnemyPlayer", portalParticle.duration * 0.3f);

		MapUnitsController.Get.Dispatch(MapUnitsController.EventType.ENEMY_PORTAL_APPEAR, null);
	}

	/// <summary>
	/// Places the enemy 7 units ahead of the player, facing back toward the player, and grows it
	/// from zero scale to 1 over half the particle duration. Only when that tween finishes is
	/// isPortalComplete set, the portal destroyed and the disappear event sent.
	/// </summary>
	void SpawnEnemyPlayer()
	{
		string path = System.IO.Path.Combine(PrefabDefinitions.PathToEnemies, trainerData.prefabName);
		GameObject obj = Resources.Load(path) as GameObject;

		//calculate player position 
		Vector3 position = MapUnitsController.Get.MyPlayer.position + MapUnitsController.Get.MyPlayer.forward * 7;

		enemy = Instantiate(obj, position, Quaternion.LookRotation(-MapUnitsController.Get.MyPlayer.forward, Vector3.up)) as GameObject;

		EnemyPoint enemyPoint = enemy.GetComponent<EnemyPoint>();

		enemyPoint.SetEnemyData(trainerData);

		//start from 0, play anim
		enemy.transform.localScale = Vector3.zero;

		Animator anim = enemy.transform.GetChild(0).GetComponent<Animator>();
		// The animator is switched on only on devices that are not low-end.
		if (anim != null && !ISystemInfo.Get.IsLowDevice)
		{
			anim.enabled = true;
		}

		enemy.transform.DOScale(1, portalParticle.duration * 0.5f).OnComplete(delegate()
		{
			isPortalComplete = true;

			Destroy(portalAnimation);

			MapUnitsController.Get.Dispatch(MapUnitsController.EventType.ENEMY_PORTAL_DISAPPEAR, null);
		});
	}

	/// <summary>
	/// Sets the second of the two flags that Update waits for before the fight starts.
	/// </summary>
	void OnEnemyCameraComplete(MapUnitsController.MapUnitsEventArgs obj)
	{
		isCameraComplete = true;
	}

	bool isCameraComplete;
	bool isPortalComplete;

	/// <summary>
	/// Once both the camera and the portal have finished, opens the fight window with the enemy's
	/// nick and cups. It then destroys the enemy player, restores the common camera state and the
	/// map UI, and clears both flags so that this block runs once per sequence. Map point
	/// visibility is refreshed on every frame either way.
	/// </summary>
	void Update()
	{
		if (isCameraComplete && isPortalComplete && trainerData != null)
		{
			EnemyPoint point = enemy.GetComponent<EnemyPoint>();

			FightWindow.Show(new FightWindowParams(trainerData, null, point.nick, point.cups));
		}

		if (isCameraComplete && isPortalComplete)
		{
			//destroy enemy (its removal from the registry clears EnemyPlayer and tells REMOVE_ENEMY_PLAYER)
			if ( null != MapUnitsController.Get.EnemyPlayer)
			{
				Destroy(MapUnitsController.Get.EnemyPlayer.gameObject);
			}
			MapUnitsController.Get.MyPlayer.GetComponent<PlayerCameraController>().SetState(PlayerCameraController.State.COMMON);
			MapScreen.Get.SetActiveUI(true);

			isCameraComplete = false;
			isPortalComplete = false;
		}

		UpdateMapPoints();
	}

	/// <summary>
	/// Sorts the points nearest-first on frames where the counter is 0, and only when a cap is set.
	/// A point is visible when it is inside skyRadius, mobs are enabled, and its index is under the
	/// cap. For example, with a cap of 10 the twelfth-nearest point stays hidden even inside the
	/// radius. Between sorts, indices follow the order of the last sort.
	/// </summary>
	void UpdateMapPoints()
	{
		if (maxVisiblePoints > 0 && updateCounter == 0)
		{
			allMapPoints.Sort((MapGamePoint a, MapGamePoint b) =>
				{
					return a.DistanceToPers.CompareTo(b.DistanceToPers);
				});
		}
		bool visible = false;
		for (int i = 0; i < allMapPoints.Count; i++)
		{
			var point = allMapPoints[i];
			if (point.DistanceToPers < skyRadius && enablemobs)
			{
				if (i < maxVisiblePoints || maxVisiblePoints == 0)
				{
					visible = true;
				}
				else
				{
					visible = false;
				}
			}
			else
			{
				visible = false;
			}
			point.MainUpdate(visible);
		}
		updateCounter++;
		if (updateCounter == checkDistanceUpdateCount)
		{
			updateCounter = 0;
		}
	}
	#endregion

}
