/*
 * Places a player camera that has been detached from the player, once per LateUpdate. The
 * placement uses a pitch and yaw rotation, an orbit distance and an offset direction captured at
 * Start. A small state machine picks the mode. In COMMON the camera orbits the player and may
 * follow the compass heading; ENEMY eases toward the midpoint between the player and an enemy; the
 * align states ease yaw and distance toward a goal and then return to COMMON. Events start these
 * modes: an enemy added on the map, a camera-state request carrying a position, and window or
 * screen changes that switch the camera object on and off. Zoom changes the distance in any state,
 * while Rotation acts only in COMMON.
 */
using System;

using UnityEngine;
using engine;
using engine.unity;
using engine.controllers.movement;
using engine.events;
using engine.helpers;

public class PlayerCameraController : MonoBehaviour
{
    /// <summary>
    /// LateUpdate handles ENEMY, COMMON and the three single align states.
    /// ALIGN_ON_NORTH_OR_ALIGN_ON_ASS_PLAYER is only read as a request in OnChancheState, where the
    /// touch distance resolves it to one of the two.
    /// </summary>
    public enum State
    {
        COMMON     = 0,
        ENEMY      = 1,
		ALIGN_ON_NORTH = 2,
		ALIGN_ON_ASS_PLAYER = 3,
		ALIGN_ON_TARGET = 4,
		ALIGN_ON_NORTH_OR_ALIGN_ON_ASS_PLAYER = 5,
    }

	/// <summary>
	/// Sets which zoom limit the north or player alignment eases to: MinZoomDist means
	/// ZoomMinDistance and MaxZoomDist means ZoomMaxDistance.
	/// </summary>
	private enum AlignState
	{
		None         = 0,
		MinZoomDist  = 1,
		MaxZoomDist = 2,
		
	}

	public Transform CameraTransform;
	/// <summary>
	/// InitComponents overwrites this with a new scene object, so an inspector value is not kept.
	/// Its world yaw becomes the goal yaw for a north alignment that starts near minimum zoom.
	/// </summary>
	public Transform compassAnchor;
	/// <summary>
	/// How far ahead of the player the camera looks, measured along the camera's flattened forward.
	/// </summary>
	public float OffsetLookPoint;
    
    public float ZoomSensetivity;
    public float ZoomMinDistance;
    public float ZoomMaxDistance;

    /// <summary>
    /// Orbit distance, kept between ZoomMinDistance and ZoomMaxDistance by InitTransform, Zoom and
    /// the align easing.
    /// </summary>
    private float                _curretnOffsetPositionDistance;
    /// <summary>
    /// Unit direction from the player to the camera at Start. Each frame the current rotation turns
    /// it, so it acts as a local offset.
    /// </summary>
    private Vector3              _currentOffsetPositionNormalize;
    /// <summary>
    /// Orbit angles: x is pitch, y is yaw, and z stays 0.
    /// </summary>
    private Vector3              _currentRotation;
    private PlayerComponents     _playerComponents;
    /// <summary>
    /// Set once the enemy view reaches its distance. It freezes UpdateTransformEnemy, so the
    /// complete event fires once per OnAddEnemyPlayer.
    /// </summary>
    private bool                  _enemyCameraComplete;
    private float                 _targetAngle;
    private float                 _targetDistance;
    private float                 _enemyOffsetDistance;
    private Vector3             _target;
    private Vector3             _enemyRotation;
	private AlignState 		  _alignState;
	/// <summary>
	/// Goal rotation for the align states. After InitTransform only y is written, so x keeps the
	/// start-up pitch.
	/// </summary>
	private Vector3 _needAlignCurrentRotation;


    public Camera PlayerCamera { get; private set; }
    public State  state        { get; private set; }

    public float CurretnOffsetPositionDistance { get { return _curretnOffsetPositionDistance; } }
    public float CurrentCompassRotation        { get { return _currentRotation.y;             } }

    private PlayerComponents PlayerComponents
    {
        get
        {
            if (_playerComponents == null)
            {
                _playerComponents = GetComponent<PlayerComponents>();
            }
            return _playerComponents;
        }
    }

    void Awake()
    {
        InitComponents();
    }

    void OnEnable()
    {
        InitSubscribe();
    }

    void Start()
    {
        InitTransform();
    }

    void OnDisable()
    {
        ReleaseSubscribe();   
    }

    /// <summary>
    /// The align cases first ease rotation or distance, then place the camera through
    /// UpdateTransform.
    /// </summary>
    void LateUpdate()
    {
        switch (state)
        {
            case State.ENEMY:  					UpdateTransformEnemy();      break;
			case State.ALIGN_ON_NORTH:
			case State.ALIGN_ON_ASS_PLAYER:		UpdateAlignAssOrNorthCamera(); UpdateTransform(); break;
			case State.ALIGN_ON_TARGET:			UpdateAlignCameraOnTarget(); UpdateTransform(); break;
			case State.COMMON:          		UpdateTransform();           break;
        }
    }


    void InitComponents()
    {
        // The camera is the one on CameraTransform when it is assigned in the inspector, else
        // the first camera found among the children.
        if (CameraTransform == null)
        {
            PlayerCamera = gameObject.GetComponentInChildren<Camera>();
            if (PlayerCamera == null)
            {

                // With no camera found, the rest of the setup is skipped, including the compass
                // anchor and the state.
                return;
            }
        }
        else
        {
            PlayerCamera = CameraTransform.GetComponent<Camera>();
        }
		
        CameraTransform = PlayerCamera.gameObject.transform;
        // Detached so the player's movement and turning no longer carry the camera through the
        // hierarchy; UpdateTransform places it in world space instead. Example: a camera 30 units
        // from the player, with limits 10 and 20, later gets distance 20 in the same direction.
        CameraTransform.parent = null;
        compassAnchor = new GameObject("MapCompass").transform;
		state = State.COMMON;
    }

    void InitTransform()
    {
        _currentOffsetPositionNormalize = CameraTransform.position - PlayerComponents.playerControlController.CachedTransform.position;
        _curretnOffsetPositionDistance  = Mathf.Clamp(_currentOffsetPositionNormalize.magnitude, ZoomMinDistance, ZoomMaxDistance);
        _currentOffsetPositionNormalize.Normalize(); 
        _currentRotation = CameraTransform.localEulerAngles;
        // Roll is dropped so the orbit has only pitch and yaw.
        _currentRotation.z = 0;
		_needAlignCurrentRotation = _currentRotation;
    }

    #region Subscribes
    /// <summary>
    /// Called from OnEnable and undone in OnDisable, so the handlers run only while the component
    /// is enabled and are not added twice on re-enable.
    /// </summary>
    private void InitSubscribe()
    {
        BaseGameWindow.Subscribe(BaseGameWindowType.None, OnStateGameWindow);
        BaseGameScreen.Subscribe(BaseGameScreenType.None, OnStateGameScreen);
        MonoSingleton<MapUnitsController>.Get.Subscribe(MapUnitsController.EventType.ADD_ENEMY_PLAYER, OnAddEnemyPlayer);
		DependSceneEvent<ChangePlayerCameraStateEvent, ChangePlayerCameraStateEventArgs>.GlobalSubscribe(OnChancheState);
    }
	
    private void ReleaseSubscribe()
    {
        BaseGameWindow.Unsubscribe(BaseGameWindowType.None, OnStateGameWindow);
        BaseGameScreen.Unsubscribe(BaseGameScreenType.None, OnStateGameScreen);
        MonoSingleton<MapUnitsController>.Get.Unsubscribe(MapUnitsController.EventType.ADD_ENEMY_PLAYER, OnAddEnemyPlayer);
		DependSceneEvent<ChangePlayerCameraStateEvent, ChangePlayerCameraStateEventArgs>.GlobalUnsubscribe(OnChancheState);
    }

	void OnChancheState(ChangePlayerCameraStateEventArgs args)
	{
		switch (args.needState)
		{
			// The z of the position is dropped, because a screen touch point is expected here.
			case State.ALIGN_ON_NORTH_OR_ALIGN_ON_ASS_PLAYER: 	OnDubleTouchScreen((Vector2) args.position); break;
			case State.ALIGN_ON_TARGET:							OnAlignCameraTarget(args.position);          break;
		}
	}
	
    #endregion

    #region Transform
    private void UpdateTransform()
    {
        var player   			= PlayerComponents.playerControlController.CachedTransform;
        var sharedData 			= PlayerComponents.playerControlController.SharedData;

		// Compass following runs only in COMMON, with auto-rotation on, and after the
		// first-loading block is cleared; the align states reuse this method without it. At 60
		// frames per second the factor is about 0.083, which closes about 8% of the gap each
		// frame.
		if (sharedData.autoRotate && state == State.COMMON && !sharedData.isBlockAsmUpdateMapByFirstLoading)
		{
			// LerpAngle takes the short way across 0/360, for example from 350 to 10 through 0.
			_currentRotation.y = Mathf.LerpAngle(_currentRotation.y, PlayerComponents.playerControlController.SharedData.compassHeading, Time.smoothDeltaTime * 5f);
		}

        var realCameraRotation  	= Quaternion.Euler(_currentRotation);

        // The camera sits at the player position plus the offset direction, turned by the rotation
        // and scaled by the distance.
        CameraTransform.position     	= player.position + realCameraRotation * _currentOffsetPositionNormalize * _curretnOffsetPositionDistance;
        // The rotation is set before LookAt so that the forward read next reflects the orbit
        // rotation; LookAt then replaces it.
        CameraTransform.rotation     	= realCameraRotation;
        var forward			 = CameraTransform.forward * OffsetLookPoint;
        // Flattening keeps the look point at the player's height. The vector is not renormalized,
        // so at 60 degrees of pitch an OffsetLookPoint of 4 puts the point 2 units ahead.
        forward.y            = 0;
        CameraTransform.LookAt(player.position + forward);
    }
    #endregion

    #region Enemy camera
    private void OnAddEnemyPlayer(MapUnitsController.MapUnitsEventArgs args)
    {
        var player = PlayerComponents.playerControlController.CachedTransform;

        // Midpoint between the player and the enemy: a player at (0,0,0) and an enemy at (10,0,4)
        // give (5,0,2).
        _target            = MonoSingleton<MapUnitsController>.Get.EnemyPlayer.position - player.position;
        _target           *= 0.5f;
        _target           += player.position;

        var currentForward = CameraTransform.forward;
        currentForward.y   = 0;
        currentForward.Normalize();

        // The angle between the player's right axis and the camera's flat forward is folded into
        // 0..90 degrees, signed by two dot products and subtracted from the yaw. Example: a camera
        // facing along the player's forward gives an angle of 90. Both signs are 1, because
        // Mathf.Sign(0) is 1, so the goal yaw is the current yaw minus 90.
        var angle                           = Vector3.Angle(player.right, currentForward);
        _targetAngle                        = _currentRotation.y - (angle > 90 ? 180 - angle : angle) * Mathf.Sign(Vector3.Dot(-player.right, currentForward)) * Mathf.Sign(Vector3.Dot(player.forward, currentForward));
        _enemyOffsetDistance                = _curretnOffsetPositionDistance;
        // A third of the current distance, kept within half the zoom range. Example: distance 30
        // with limits 10 and 40 gives 9.9, which already lies within 5..20.
        _targetDistance                     = Mathf.Clamp(_enemyOffsetDistance * 0.33f, ZoomMinDistance * 0.5f, ZoomMaxDistance * 0.5f);
        _enemyRotation                      = _currentRotation;
        SetState(State.ENEMY);
        _enemyCameraComplete                = false;
    }

    private void UpdateTransformEnemy()
    {
        if (_enemyCameraComplete)
        {
            return;
        }

        // The enemy view eases its own copies of yaw and distance, so _currentRotation and the
        // orbit distance are untouched and COMMON resumes from them.
        _enemyRotation.y        = Mathf.Lerp(_enemyRotation.y, _targetAngle, Time.deltaTime * 2.0f);
        _enemyOffsetDistance    = Mathf.Lerp(_enemyOffsetDistance, _targetDistance, Time.deltaTime * 2.0f);

        // Completion is judged on distance alone, so the yaw may still be short of its goal. The
        // state then stays ENEMY with the camera frozen, because nothing in this class moves it
        // back to COMMON.
        if (Mathf.Abs(_enemyOffsetDistance - _targetDistance) < 0.5f)
        {

            _enemyCameraComplete = true;
            MonoSingleton<MapUnitsController>.Get.Dispatch(MapUnitsController.EventType.ENEMY_CAMERA_COMPLETE, null);
        }
        var realCameraRotation  = Quaternion.Euler(_enemyRotation);
		
        CameraTransform.position     = _target + realCameraRotation * _currentOffsetPositionNormalize * _enemyOffsetDistance;
        CameraTransform.rotation     = realCameraRotation;
        var forward					 = CameraTransform.forward * OffsetLookPoint;
        forward.y                    = 0;
        CameraTransform.LookAt(_target + forward);
    }
    #endregion

    #region Double touch on map
   
    private void OnDubleTouchScreen(Vector2 touchPoint)
    {
        // Double touches are ignored in any other mode and while input is blocked.
        if (state != State.COMMON)
		{
            return;
		}

		var sharedData = PlayerComponents.playerControlController.SharedData;
		if (sharedData.isInputBlockProcess)
		{
            return;
		}

		// The touch is scaled by the aspect and made relative to the aspect-scaled screen centre,
		// so it can be compared with the player's screen position.
		Vector3 newTouchPoint  = touchPoint;
		newTouchPoint         *= sharedData.screenAspect;
		newTouchPoint         -= sharedData.centerScreen;

		// This value is 1 at minimum zoom and 0 at maximum zoom.
		var normalizeCurrentCameraDistance = 1.0f - (_curretnOffsetPositionDistance - ZoomMinDistance)
												  / (ZoomMaxDistance - ZoomMinDistance);

		// Closer zoom widens the zone that counts as touching the player: 180 by 320 at minimum
		// zoom, 50 by 120 at maximum, and 115 by 220 halfway.
		var minDeltaX = (50.0f  + normalizeCurrentCameraDistance * 130);
		var minDeltaY = (120.0f + normalizeCurrentCameraDistance * 200);
		var currentDeltaX = Mathf.Abs(sharedData.playerScreenPosition.x - newTouchPoint.x);
		var currentDeltaY = Mathf.Abs(sharedData.playerScreenPosition.y - newTouchPoint.y);

		// A touch outside the zone on either axis asks for ALIGN_ON_NORTH; a touch inside it asks
		// for ALIGN_ON_ASS_PLAYER.
		SetAlignState((currentDeltaX > minDeltaX || currentDeltaY > minDeltaY) ? State.ALIGN_ON_NORTH : State.ALIGN_ON_ASS_PLAYER);
    }
    #endregion

	#region Align
	private void SetAlignState(State needState)
	{
		if (needState == State.ALIGN_ON_NORTH)
		{
			// Within 5 units of minimum zoom, the camera zooms out and turns to the anchor's yaw;
			// otherwise it zooms in and keeps its yaw. Example: with ZoomMinDistance 10, distance
			// 14 zooms out and distance 16 zooms in.
			_alignState = _curretnOffsetPositionDistance <= ZoomMinDistance + 5 ? AlignState.MaxZoomDist : AlignState.MinZoomDist;
			if (_alignState == AlignState.MaxZoomDist)
			{
				_needAlignCurrentRotation.y = compassAnchor.eulerAngles.y;
			}
			else
			{
				_needAlignCurrentRotation.y = _currentRotation.y;
			}
		}
		else if (needState == State.ALIGN_ON_ASS_PLAYER)
		{
			// This always zooms in and turns to the player's own yaw.
			_alignState = AlignState.MinZoomDist;
			_needAlignCurrentRotation.y = PlayerComponents.playerControlController.CachedTransform.eulerAngles.y;
		}
		SetState(needState);
	}

	private void UpdateAlignAssOrNorthCamera()
	{
		// With auto-rotation on, the yaw stays put during alignment, because UpdateTransform
		// follows the compass only in COMMON.
		if (!PlayerComponents.playerControlController.SharedData.autoRotate)
		{
			_currentRotation.y = Mathf.LerpAngle(_currentRotation.y, _needAlignCurrentRotation.y, Time.smoothDeltaTime * 5.0f);
		}

		var needDistance = _alignState == AlignState.MinZoomDist ? ZoomMinDistance : ZoomMaxDistance;
		// Any Zoom input in this state is pulled back toward the chosen limit.
		_curretnOffsetPositionDistance = Mathf.Lerp(_curretnOffsetPositionDistance, needDistance, Time.smoothDeltaTime * 5.0f);

		var delta = Mathf.Abs(_curretnOffsetPositionDistance - needDistance);
		
		// The state returns to COMMON once the distance is within 0.1 of the target and, where the
		// turn is animated here, the yaw within 1 degree.
		if (delta < 0.1f && (PlayerComponents.playerControlController.SharedData.autoRotate || Mathf.Abs(Mathf.DeltaAngle(_currentRotation.y, _needAlignCurrentRotation.y)) < 1f))
		{
			SetState(State.COMMON);
		}
	}

	private void OnAlignCameraTarget(Vector3 targetPosition)
	{
		if (state != State.COMMON)
		{
			return;
		}
		var vector = targetPosition - PlayerComponents.playerControlController.CachedTransform.position;

		_needAlignCurrentRotation.y = Quaternion.LookRotation(vector).eulerAngles.y;

		// Quaternion.Angle compares whole rotations, so a difference from the start-up pitch
		// counts too. Requests within 5 degrees are dropped.
		var angle = Quaternion.Angle(Quaternion.Euler(_needAlignCurrentRotation), Quaternion.Euler(_currentRotation));

		if (angle <= 5)
		{
			return;
		}

		PlayerComponents.playerControlController.autoRotate = false;
		SetState(State.ALIGN_ON_TARGET);
	}

	private void UpdateAlignCameraOnTarget()
	{
		var needRotation = Quaternion.Euler(_needAlignCurrentRotation);
		// The whole rotation is lerped, so pitch also eases back to the start-up value;
		// eulerAngles returns each angle in 0..360.
		var profitCamRotation = Quaternion.Lerp(Quaternion.Euler(_currentRotation), needRotation, Time.smoothDeltaTime * 5.0f);
		_currentRotation = profitCamRotation.eulerAngles;
		var angle = Quaternion.Angle(needRotation, profitCamRotation) ;

		// Within 1 degree, only the yaw snaps to the goal; the pitch keeps its eased value.
		if (angle <= 1f)
		{
			_currentRotation.y = _needAlignCurrentRotation.y;
			SetState(State.COMMON);
		}
	}
	
	#endregion

	#region Распологает камеру в определенной позиции вокруг карт.фигурки
    public void Zoom(float zoom)
    {
        // Example: distance 15, ZoomSensetivity 2 and zoom -3 give 9, which the clamp raises to 10
        // when ZoomMinDistance is 10.
        _curretnOffsetPositionDistance += zoom * ZoomSensetivity;
        _curretnOffsetPositionDistance  = Mathf.Clamp(_curretnOffsetPositionDistance, ZoomMinDistance, ZoomMaxDistance);
    }

    public void Rotation(float x, float y)
    {
        if (PlayerComponents.playerControlController.SharedData.autoRotate || state != State.COMMON)
            return;
        _currentRotation.x += x;
        // The C# remainder keeps the sign, so angles stay within -360..360; for example, -370
        // becomes -10.
        _currentRotation.x %= 360;

        _currentRotation.y += y;
        _currentRotation.y %= 360;
    }
	#endregion

    public void SetState(State state)
    {
        this.state = state;
    }

    private void OnStateGameWindow(GameWindowEventArg args)
    {
        // On a close, a hidden camera comes back unless the closed window is the portals window
        // while other windows are still shown. OnStateGameScreen may then hide it again.
        if (!args.IsOpen)
		{
			if (!PlayerCamera.gameObject.activeSelf)
			{
				if (WindowController.Get.ShowWindowsCount == 0 
					|| args.WindowType != BaseGameWindowType.WindowPortalsCommon)
				{
					PlayerCamera.gameObject.SetActive(true);
					OnStateGameScreen();
				}
			}
			return;
		}

		if (!PlayerCamera.gameObject.activeSelf) return;

        // Opening one of these windows leaves the camera on; opening any other window hides it.
        switch(args.WindowType)
        {
            case BaseGameWindowType.WindowPortalsCommon: return;
            case BaseGameWindowType.WindowRouletteCommon: return;
            case BaseGameWindowType.WindowTutorial: return;
            case BaseGameWindowType.WindowStoryCommon: return;
            case BaseGameWindowType.WindowLoginReward: return;
        }
        PlayerCamera.gameObject.SetActive(false);
    }

    private void OnStateGameScreen()
    {
        // The camera is visible only while the map screen is active.
        if (MapScreen.Get.IsActive)
        {
            if (!PlayerCamera.gameObject.activeSelf)
            PlayerCamera.gameObject.SetActive(true);
            return;
        }

        PlayerCamera.gameObject.SetActive(false);
    }

}
