/*
 * Shows nick labels over rival trainers on the map. Show and Hide manage one cached UI object.
 * Once the player exists, Init caches camera data and subscribes to rival add and remove events,
 * which create labels from a hidden template and destroy them. Every frame each label moves to its
 * rival's screen position and shows only when the rival is roughly ahead of the camera and near
 * enough.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using engine.unity;using engine.system;

public sealed class UIMapNamesController : MonoBehaviour
{
    public UILabel template;
    public GameObject trainers;
    private Camera _playerCamera;
    private float _screenAspect;
    private Vector3 _centerScreen;
    private Dictionary<Transform, Transform> _trainers = new Dictionary<Transform, Transform>();

	void Awake()
	{
		// Setup runs as a coroutine because it must wait until the player exists.
		StartCoroutine(Init());
	}

    private static GameObject _instance = null;

    public static void Show()
    {
        // Loads the UI once and reuses the cached object; Hide(true) clears the cache so the next
        // Show loads it again.
        _instance = _instance ?? ScreenController.Get.LoadUI("UIMapNames", true);
        _instance.SetActive(true);
    }

    /// <summary>
    /// Passing false only deactivates the object, which the next Show reuses. The default destroys
    /// it.
    /// </summary>
    public static void Hide(bool destroy = true)
    {
        if (_instance != null)
        {
            _instance.SetActive(false);
        }
        if (destroy)
        {
            UnityEngine.Object.Destroy(_instance);
            _instance = null;
        }
    }

    IEnumerator Init()
    {
        while (MapUnitsController.Get.MyPlayer == null)
        {
            yield return null;
        }

        var components = MapUnitsController.Get.MyPlayer.GetComponent<PlayerComponents>();

        _playerCamera = components.PlayerCameraController.PlayerCamera;
        _screenAspect = components.playerControlController.SharedData.screenAspect;
        _centerScreen = components.playerControlController.SharedData.centerScreen;

        // The template stays inactive, and labels are active clones of it.
        NGUITools.SetActive(template.gameObject, false);
        

        // Event subscribes.
        MapUnitsController.Get.Subscribe(MapUnitsController.EventType.ADD_ENEMY_PLAYER, OnAddTrainer);
        MapUnitsController.Get.Subscribe(MapUnitsController.EventType.REMOVE_ENEMY_PLAYER, OnRemoveTrainer);
    }

    void InitTrainers()
    {
        var players = MapUnitsController.Get.ListEnemyCommandPlayers;
        for (var i = 0; i < players.Count; ++i)
        {
            AddName(players[i].gameObject);
        }
    }

    void AddName(GameObject target)
    {
        var go = NGUITools.AddChild(trainers.gameObject, template.gameObject);
        var nick = string.Empty;
        var trainer = target.GetComponent<TrainerPoint>();
        // The TrainerPoint nick is preferred. The EnemyPoint nick is used when that one is missing
        // or empty.
        nick = trainer != null ? trainer.nick : string.Empty;
        if (nick.Equals(string.Empty))
        {
            var enemy = target.GetComponent<EnemyPoint>();
            nick = enemy != null ? enemy.nick : string.Empty;
        }
        go.GetComponent<UILabel>().text = nick;
        go.name = target.name;
        NGUITools.SetActive(go, true);

        // Labels are keyed by the rival's transform, which OnRemoveTrainer uses to find them.
        _trainers.Add(target.transform, go.GetComponent<Transform>());
    }

    IEnumerator AddNameCoroutine(GameObject target)
    {
        // Two frames pass before the label is made.
        yield return null;
        yield return null;
        // A rival destroyed in the meantime gets no label.
        if (target != null) AddName(target);
    }

    void OnAddTrainer(MapUnitsController.MapUnitsEventArgs args)
    {
        // The guard keeps StartCoroutine from being called while this object is inactive, so
        // rivals added then get no label.
        if (isActiveAndEnabled)
        {
            StartCoroutine(AddNameCoroutine(args.Unit));
        }
    }

    void OnRemoveTrainer(MapUnitsController.MapUnitsEventArgs args)
    {
        var target = args.Unit.transform;
        if (_trainers.ContainsKey(target))
        {
            Destroy(_trainers[target].gameObject);
            _trainers.Remove(target);
        }
    }

    void Update()
    {
        UpdateTrainers();
        
    }

    void UpdateTrainers()
    {
        foreach (var trainer in _trainers)
        {
            var worldPos = trainer.Key.position;
            // The anchor is 14 units above the rival. It is converted to screen pixels, scaled by
            // the shared aspect and shifted so the screen centre becomes the origin for the
            // label's local position.
            worldPos.y += 14f;
            var screenPos = _playerCamera.WorldToScreenPoint(worldPos);
            screenPos.z = 0;
            screenPos *= _screenAspect;
            screenPos -= _centerScreen;
            trainer.Value.localPosition = screenPos;

            var diff = trainer.Key.position - MapUnitsController.Get.MyPlayer.position;
            diff.y = 0;

            // Dot product of the flat direction with the camera's forward, where above -0.2 means
            // the rival is not far behind the camera.
            var dot = Vector3.Dot(diff.normalized, _playerCamera.transform.forward);

            // 140000 is a squared flat distance of about 374 units.
            trainer.Value.gameObject.SetActive(dot > -0.2f && diff.sqrMagnitude < 140000f);
        }
    }

    void OnDestroy()
    {
        MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.ADD_ENEMY_PLAYER, OnAddTrainer);
        MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.REMOVE_ENEMY_PLAYER, OnRemoveTrainer);

        _trainers.Clear();
        // Clears the static cache only if it points at this object, so the next Show loads a fresh
        // one.
        if (_instance == gameObject) _instance = null;
    }
}
