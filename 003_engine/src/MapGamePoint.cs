/*
 * Base class for tappable points on the map. Awake caches the point and player transforms and the
 * collider. Start registers the point with the spawn controller and hides the mesh, and OnDestroy
 * unregisters it. A subclass calls Init, then AppearPoint, which tweens the mesh in, and
 * MainUpdate(needShow) then shows or hides it. Taps pass a tutorial filter, raise a CLICK event on
 * a dispatcher shared by all points, and reach the subclass's OnClickPoint.
 */
using System;
using UnityEngine;
using DG.Tweening;
using engine.events;
using engine.helpers;
using engine.unity;using engine.controllers;

public class MapGamePoint : MonoBehaviour
{
    public GameObject meshContainer;
    public enum State { appear, disappear }

    /// <summary>
    /// For all Map Game Point
    /// </summary>
    public enum EventType
    {
        CLICK,
    };

    public class EventArgs
    {
        public GameObject gamePoint;
    }

    /// <summary>
    /// Static, so one subscriber list serves every map point.
    /// </summary>
    private static BaseEvent<EventArgs> _dispatcher = new BaseEvent<EventArgs>();

    protected PlayerCameraController _playerCamera;
    protected PlayerControlController _playerControl;
    protected Transform _playerTransform;
    protected Transform _cachedTransform;

    /// <summary>
    /// Only a positive value makes Init record the collider radius and AppearPoint restore it.
    /// </summary>
    protected float _unknownColliderRadius;
    private SphereCollider _sphereCollider;

    private State currState;

    private double _sectionKeyX, _sectionKeyZ;
    private Vector3 _currentScale = Vector3.one;
    private Vector3 _baseScale;
    private Vector3 _newScale = Vector3.one;
    public GameObject unknowContainer;
    

    public bool Visible
    {
        get
        {
            // The stored distance goes stale between scheduled refreshes, so the getter recomputes
            // it on demand.
            if (!distanceUpdated)
            {
                CalculateDistance();
            }

            return DistanceToPers < MapPointSpawnController.minVisibleMonDistance;
        }
    }

    /// <summary>
    /// Visible and within the player's interaction radius: a tap acts on the point.
    /// </summary>
    protected bool InReach
    {
        get { return Visible && _playerTransform.position.GetFlatDistance(transform.position) <= MapPointSpawnController.minInteractionMonDistance; }
    }

    public bool CanShow { get; set; }

    /// <summary>
    /// The squared distance between Pers and point with 2D vectors (x, z)
    /// </summary>
    public float DistanceToPers { get; set; }

    private float _initColliderRadius;

    

    public double SectionCoordX
    {
        get { return _sectionKeyX; }
    }

    public double SectionCoordZ
    {
        get { return _sectionKeyZ; }
    }

    void Awake()
    {
        _cachedTransform = transform;
        _playerTransform = MapUnitsController.Get.MyPlayer.transform;
        _sphereCollider = GetComponent<SphereCollider>();
    }

    private int updateNum;

    void Start()
    {
        // The number taken from the spawn controller picks which value of its update counter
        // triggers this point's distance refresh.
        updateNum = MapPointSpawnController.GetUpdateNum;
        CalculateDistance();
        // The mesh stays hidden until MainUpdate or ShowGamePoint turns it on.
        meshContainer.gameObject.SetActive(false);

        MapPointSpawnController.Get.AddToAll(this);
    }

    protected virtual void OnDestroy()
    {
        MapPointSpawnController.Get.RemoveFromAll(this);
    }

    private bool distanceUpdated;
    public void CalculateDistance()
    {
        // Squared distance over x and z, which avoids a square root per point.
        DistanceToPers = _playerTransform.position.GetFlatDistanceSqr(_cachedTransform.position);
        distanceUpdated = true;
    }


    void Update()
    {
        // Distance is refreshed only on frames whose counter matches this point's number. On other
        // frames it is marked stale for the Visible getter.
        if (MapPointSpawnController.updateCounter == updateNum)
        {
            CalculateDistance();
        } else
        {
            distanceUpdated = false;
        }
    }

    private bool firstUpdate = true;


    public virtual void MainUpdate(bool needShow)
    {
        // firstUpdate forces the first call to set the active state even when it already matches.
        if (meshContainer.gameObject.activeSelf != needShow || firstUpdate)
        {
            meshContainer.gameObject.SetActive(needShow);
        }

        if (unknowContainer != null)
        {
            // Scale grows with camera zoom: 4 plus the current offset divided by the maximum. An
            // offset of half the maximum gives 4.5 on every axis.
            _newScale = Vector3.one * (4 + (_playerCamera.CurretnOffsetPositionDistance / _playerCamera.ZoomMaxDistance));
            // The transform is written only when the scale actually changes.
            if (!_newScale.Equals(_currentScale))
            {
                _currentScale = _newScale;
                _cachedTransform.localScale = _currentScale;
            }
        }

        firstUpdate = false;
    }

    public void DestroyMapGamePoint()
    {
        Destroy(gameObject);
    }

    protected void Init(double i, double j)
    {
        // Captured here as the tween target for ShowGamePoint. AppearPoint before Init would grow
        // the mesh to a zero scale.
        _baseScale = meshContainer.transform.localScale;
        _playerCamera = MapUnitsController.Get.MyPlayer.GetComponent<PlayerCameraController>();
        _playerControl = MapUnitsController.Get.MyPlayer.GetComponent<PlayerControlController>();
        _sectionKeyX = i;
        _sectionKeyZ = j;
        _currentScale = _cachedTransform.localScale;
        // The mesh hierarchy is given the Unlit/Texture shader.
        meshContainer.transform.SetShaderRecursive(Shader.Find("Unlit/Texture"));

        if (_unknownColliderRadius > 0)
        {
            _sphereCollider.enabled = true;
            _initColliderRadius = _sphereCollider.radius;
        }
    }

    protected void AppearPoint(bool apearAnim = false)
    {
        _sphereCollider.enabled = true;
        currState = State.appear;
        if (unknowContainer != null)
        {
            unknowContainer.gameObject.SetActive(true); //appear
        }
        
        if (_unknownColliderRadius > 0)
        {
            _sphereCollider.radius = _initColliderRadius;
        }
        
        // The mesh starts collapsed and hidden so that ShowGamePoint can tween it up from zero.
        meshContainer.transform.localScale = Vector3.zero;
        meshContainer.gameObject.SetActive(false);
        if (apearAnim)
        {
            // With apearAnim the mesh stays hidden for 2.2 seconds while unknowContainer is shown.
            Invoke("ShowGamePoint", 2.2f);
        } else
        {
            ShowGamePoint();
        }    
    }

    void ShowGamePoint()
    {
        meshContainer.gameObject.SetActive(true);
        // DOTween grows the mesh to its base scale over 0.9 seconds.
        meshContainer.transform.DOScale(_baseScale, 0.9f);
        if (unknowContainer != null)
            unknowContainer.gameObject.SetActive(false); //disappear
    }

    protected void DisappearPoint()
    {
    }

    public void OnClickPointProcess()
    {
        // A click the tutorial filter rejects reaches neither the CLICK listeners nor
        // OnClickPoint. Listeners hear an accepted click before the subclass handles it.
        if (TutorialController.Get.FilterClick(gameObject))
        {
            Dispatch(EventType.CLICK, new EventArgs { gamePoint = gameObject });
            OnClickPoint();
        }
    }

    public virtual void OnClickPoint()
    {
    }

    protected void SetlifeTime(float lifeTimeOnMap)
    {
        // A lifetime of 0 is treated as 3000 seconds.
        Invoke("DestroyMapGamePoint", lifeTimeOnMap == 0 ? 3000 : lifeTimeOnMap);
    }

    public static void Subscribe(MapGamePoint.EventType type, Action<EventArgs> action)
    {
        // A handler already present is not added again, whatever event type it was first added
        // for.
        if (!_dispatcher.Contains(action))
        {
            _dispatcher.Subscribe(action, type);
        }
    }

    public static void Unsubscribe(MapGamePoint.EventType type, Action<EventArgs> action)
    {
        if (_dispatcher.Contains(action))
        {
            _dispatcher.Unsubscribe(action, type);
        }
    }

    protected static void Dispatch(MapGamePoint.EventType type, MapGamePoint.EventArgs args)
    {
        _dispatcher.Dispatch(args, type);
    }
}
