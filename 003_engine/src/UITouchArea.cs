/*
 * Turns touches inside a UI widget's screen rectangle into drag and pinch input. Each frame,
 * Update sends the frame to a single-finger path or a two-finger pinch path, depending on the
 * touch count. A finger is claimed only if it begins inside the area and no instance has already
 * claimed it in the shared static list. Single-finger drags are reported as raw positions and as
 * deltas scaled by screen width, through events and optional virtual axes; pinches feed one
 * virtual axis. ResetAllState ends any gesture; it runs on enable and disable, when a finger
 * lifts, and on the first-window and ad-show events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using engine.input;
using engine.unity;

public class UITouchArea : MonoBehaviour
{
	/// <summary>
	/// Fired once when a finger is claimed, with its screen position in pixels.
	/// </summary>
	public event Action<Vector2> onPressDown;
	/// <summary>
	/// Fired by every ResetAllState, so subscribers also get it on enable, on disable and on the
	/// window and ad events, not only after a press.
	/// </summary>
	public event Action onPressUp;
	public event Action<Vector2> onMove;
	/// <summary>
	/// Carries the movement since the last frame divided by Screen.width; ResetAllState sends
	/// Vector2.zero so listeners stop moving.
	/// </summary>
	public event Action<Vector2> onMoveDelta;
	
	/// <summary>
	/// Gates only the vertical and horizontal axes; the pinch axis is registered from its key
	/// alone.
	/// </summary>
	public bool useVirtualAxis;

	public KeyInput keyDeltaVerticalAxis;
	public KeyInput keyDeltaHorizontalAxis;
	public KeyInput keyDeltaPinchAxis;

	public float SensVertHorizAxis = 1f;
	public float SensPinchAxis = 1f;

    public static bool mouseUse = false;
	
	private Rect _frameTouch;
	private Bounds _gizmoBounds;
	
	private Vector3 _oldPosMouse;
	
	private VirtualInputAxis _deltaVerticalAxis = null;
	private VirtualInputAxis _deltaHorizontalAxis = null;
	private VirtualInputAxis _deltaPinchAxis = null;

	private PlayerComponents _playerComponents;
	
	//single	
	private int _moveTouchID0 = -1;
    private int _moveTouchID1 = -1;
	/// <summary>
	/// Vector2.zero means there is no previous sample, so the first frame of a drag gives a zero
	/// delta; a finger exactly at (0,0) is also treated as unset.
	/// </summary>
	private Vector2 _pastPositionTouch = Vector2.zero;
	
	//mouse
	int _idMouseBtn = -1;

    /// <summary>
    /// When set, every frame with touches takes the single-finger path, so pinches are never
    /// detected.
    /// </summary>
    public static bool updateOnlySingleTouche = false;
    /// <summary>
    /// Shared by all instances, so finger ids claimed by any area are skipped by the others.
    /// ResetAllState clears the whole list, including ids claimed by other instances.
    /// </summary>
    private static System.Collections.Generic.List<int> _touchResiterd = new System.Collections.Generic.List<int>();

	private void SetParamsForSingleAxis(Vector2 value, Vector3 position)
	{
		if(this._deltaVerticalAxis != null)
            this._deltaVerticalAxis.Update(value.y, position, this.SensVertHorizAxis);
		if(this._deltaHorizontalAxis != null)
            this._deltaHorizontalAxis.Update(value.x, position, this.SensVertHorizAxis);
	}
	
	private void ResetSingleAxis()
	{
		if(this._deltaVerticalAxis != null)
            this._deltaVerticalAxis.Reset();
		if(this._deltaHorizontalAxis != null)
            this._deltaHorizontalAxis.Reset();
	}

	private float DeltaPinchAxis
	{
		set
		{
			if(this._deltaPinchAxis != null)
                this._deltaPinchAxis.Update(value, this.SensPinchAxis);
		}
	}
	
	private void Awake()
	{
		// Needs MapUnitsController.Get.MyPlayer to be set by the time this component wakes.
		this._playerComponents = MapUnitsController.Get.MyPlayer.gameObject.GetComponent<PlayerComponents>();
	}

	private void Start()
	{
		if(this.useVirtualAxis)
        {
		    if(this.keyDeltaVerticalAxis != KeyInput.None)
			    this._deltaVerticalAxis = engine.input.VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)this.keyDeltaVerticalAxis));
		    if(this.keyDeltaHorizontalAxis != KeyInput.None)
			    this._deltaHorizontalAxis = engine.input.VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)this.keyDeltaHorizontalAxis));
        }
		if(this.keyDeltaPinchAxis != KeyInput.None)
			this._deltaPinchAxis = engine.input.VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)this.keyDeltaPinchAxis));

		// Each handler is removed before it is added, so it ends up registered once.
		WindowController.Get.Unsubscribe<WindowController.EventType>(OnShowFirstWindow, WindowController.EventType.SHOW_FIRST_WINDOW);
		AppodealIntegration.Unsubscribe<AppodealIntegration.EventType>(
			AppodealIntegration.EventType.TRY_SHOW_ADV, 
			OnAddShow
		);
		IntegrationsManager.Get.RemoveListener(
			engine.integrations.IntegrationEventType.SHOW_AD_COMPLETE, 
			OnAddHide
		);

		WindowController.Get.Subscribe<WindowController.EventType>(OnShowFirstWindow, WindowController.EventType.SHOW_FIRST_WINDOW);
		AppodealIntegration.Subscribe<AppodealIntegration.EventType>(
			AppodealIntegration.EventType.TRY_SHOW_ADV, 
			OnAddShow
		);
		IntegrationsManager.Get.AddListener(
			engine.integrations.IntegrationEventType.SHOW_AD_COMPLETE, 
			OnAddHide
		);
	}

	private void OnShowFirstWindow()
	{
		ResetAllState();
	}

	private void OnAddShow(AppodealIntegration.EventData eventData=null)
	{
		ResetAllState();
	}

	private void OnAddHide(engine.integrations.IIntegration integ, engine.integrations.IntegrationEvent _event)
	{}

	private void OnEnable()
	{
		ResetAllState();
		// Bounds are measured 0.1 s after enabling, not in this call; until then InArea tests the
		// previous or default rectangle.
		this.Invoke("RecalculateBounds", 0.1f);
	}

	private void OnDisable()
	{
		ResetAllState();
	}

	private void OnDestroy()
	{
		WindowController.Get.Unsubscribe<WindowController.EventType>(OnShowFirstWindow, WindowController.EventType.SHOW_FIRST_WINDOW);
		AppodealIntegration.Unsubscribe<AppodealIntegration.EventType>(AppodealIntegration.EventType.TRY_SHOW_ADV, OnAddShow);
		IntegrationsManager.Get.RemoveListener(engine.integrations.IntegrationEventType.SHOW_AD_COMPLETE, OnAddHide);
	}
	
	private void Update()
	{
		if (Application.isPlaying) 
		{
			this.UpdateTouches();
		}
		else 
		{
			this.RecalculateBounds();
			return;
		}
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(this._frameTouch.center, this._frameTouch.size);
	}

	private void UpdateTouches()
	{
		if(Input.touchCount <= 0)
			return;
		
		if(updateOnlySingleTouche && Input.touchCount > 0)
		{
			this.UpdateSingleTouch();
			return;
		}
		
		// With three or more touches, the switch matches no case, so the frame is ignored.
		switch(Input.touchCount)
		{
			case 1:
				this.UpdateSingleTouch();
				break;
			case 2:
				this.UpdatePinchTouch();
				break;
		}
	}

	void UpdateSingleTouch()
	{
		// Searches only while no finger is tracked. It takes the first touch that begins inside
		// the area this frame and is not claimed by any instance, then stops looking.
		if(this._moveTouchID0 == -1)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.touches[i];
                if (_touchResiterd.Contains(touch.fingerId))
                    continue;
                
                if (touch.phase == TouchPhase.Began && InArea(touch.position))
				{
                    this._moveTouchID0 = touch.fingerId;
                    _touchResiterd.Add(this._moveTouchID0);

					if(this.onPressDown != null)
						this.onPressDown(touch.position);
					// Primes the axes with a zero delta at the press position.
					if(this.useVirtualAxis)
						this.SetParamsForSingleAxis(Vector2.zero, touch.position);

					break;
				}
			}
		}
		
        if (this._moveTouchID0 == -1)
            return;
		
		this.UpdateSingleMoveTouch();
	}

	void UpdateSingleMoveTouch()
	{
		// If the tracked finger is absent this frame, nothing is sent and tracking continues.
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.touches[i];
			if(touch.fingerId != this._moveTouchID0)
				continue;
			
			this.ProcessSingleCurrentTouch(ref touch);
		}
	}

	void ProcessSingleCurrentTouch(ref Touch touch)
	{
		if(this._pastPositionTouch == Vector2.zero)
			this._pastPositionTouch = touch.position;
		
		if(this.onMove != null)
			this.onMove(touch.position);	

		Vector2 deltaPosition = touch.position - this._pastPositionTouch;
		// Both components are divided by the width, so (54, -27) px on a 1080 px wide screen
		// becomes (0.05, -0.025); screen height is not used.
		deltaPosition /= Screen.width;
		if(this.useVirtualAxis)
			this.SetParamsForSingleAxis(deltaPosition, touch.position);
		if(this.onMoveDelta != null)
			this.onMoveDelta(deltaPosition);
		
		this._pastPositionTouch = touch.position;
		
		// The last position of an ending touch is still reported before the reset sends onPressUp
		// and a zero delta.
		if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
			this.ResetAllState();
	}

	private void UpdatePinchTouch()
	{
		if(this._moveTouchID0 == -1 || this._moveTouchID1 == -1)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.touches[i];

                if (_touchResiterd.Contains(touch.fingerId))
                    continue;

                if (this._moveTouchID0 != -1 && touch.fingerId == this._moveTouchID0)
                    continue;

                if (!(touch.phase == TouchPhase.Began && this.InArea(touch.position)))
                    continue;

                // The first qualifying finger is held in ID0 without being added to the shared
                // list. Both ids are added only when a second finger also begins inside the area,
                // possibly in a later frame.
                if (this._moveTouchID0 == -1)
                {
                    this._moveTouchID0 = touch.fingerId;
                }
                else
                {
                    this._moveTouchID1 = touch.fingerId;
                    _touchResiterd.Add(this._moveTouchID0);
                    _touchResiterd.Add(this._moveTouchID1);
                    // Starts the pinch axis from zero for the new pair.
                    this.DeltaPinchAxis = 0f;
                    break;
                }
			}
		}
		
		if(this._moveTouchID0 == -1 || this._moveTouchID1 == -1)
			return;
		
		this.UpdatePinchMoveTouch();
	}

	private void UpdatePinchMoveTouch()
	{
		Touch currentTouch0 = new Touch();
		bool isGetTouchID0 = false;
		Touch currentTouch1 = new Touch();
		bool isGetTouchID1 = false;

		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.touches[i];
			
			if(touch.fingerId == this._moveTouchID0)
			{
				currentTouch0 = touch;
				isGetTouchID0 = true;
			}
			else if(touch.fingerId == this._moveTouchID1)
			{
				currentTouch1 = touch;
				isGetTouchID1 = true;
			}
			
			// With exactly two touches, both ids are found by the second iteration, so the pinch
			// is processed once per frame.
			if(isGetTouchID0 && isGetTouchID1)
				this.ProcessPinchCurrentTouch(ref currentTouch0, ref currentTouch1);
		}
	}

	private void ProcessPinchCurrentTouch(ref Touch touchID0, ref Touch touchID1)
	{
		float curDist = (touchID0.position - touchID1.position).magnitude;
		// The previous distance uses each finger's position minus its deltaPosition. Example:
		// fingers at (0,0) and (300,0) that each moved 10 px outward were 280 apart, so pinchDelta
		// is 20; pinching in gives a negative value. The value is in pixels and is not scaled by
		// screen width.
		float preDist = (touchID0.position - touchID0.deltaPosition - (touchID1.position - touchID1.deltaPosition)).magnitude;
		
		float pinchDelta = curDist - preDist;
		
		this.DeltaPinchAxis = pinchDelta;

		// Lifting either finger ends the whole gesture.
		if(touchID0.phase == TouchPhase.Canceled || touchID0.phase == TouchPhase.Ended || touchID1.phase == TouchPhase.Canceled || touchID1.phase == TouchPhase.Ended)
		    this.ResetAllState();
	}
	
	private void UpdateMouse()
	{
		if(this._idMouseBtn == -1 && UITouchArea.mouseUse)
			return;
		
		if(this._idMouseBtn == -1 && Input.GetMouseButtonDown(0) && this.InArea(Input.mousePosition))
		{
            this.ResetAllState();
			this._idMouseBtn = 0;
			UITouchArea.mouseUse = true;
			this._oldPosMouse = Input.mousePosition;
			
			if(this.useVirtualAxis)
				this.SetParamsForSingleAxis(Vector2.zero, this._oldPosMouse);
			if(this.onPressDown != null)
				this.onPressDown(this._oldPosMouse);
		}
		
		if(this._idMouseBtn != -1)
		{
			Vector3 deltaPosition = Input.mousePosition - this._oldPosMouse;
			deltaPosition /= Screen.width;
			if(this.useVirtualAxis)
				this.SetParamsForSingleAxis(deltaPosition, Input.mousePosition);
			if(this.onMoveDelta != null)
				this.onMoveDelta(deltaPosition);
			if(this.onMove != null)
				this.onMove(Input.mousePosition);
			
			this._oldPosMouse = Input.mousePosition;
		}
		
		if(Input.GetMouseButtonUp(0) && this._idMouseBtn != 1)
		    this.ResetAllState();
	}
	
	public bool InArea(Vector2 point)
	{
		// Converts the screen point to world space through the UI camera so it can be compared
		// with the rectangle built from world-space widget bounds; z is dropped.
		point = UICamera.currentCamera.ScreenToWorldPoint(point);
		return this._frameTouch.Contains(point);
	}
	
	private void ResetAllState()
	{
        // Clears all input state, releases every shared finger claim and zeroes every axis before
        // notifying listeners.
        UITouchArea.mouseUse = false;
		
        this._idMouseBtn = -1;
		
        _touchResiterd.Clear();
        this._moveTouchID0 = -1;
        this._moveTouchID1 = -1;
		this._pastPositionTouch = Vector2.zero;
		this.ResetSingleAxis();
		this.DeltaPinchAxis = 0f;
		
		if(this.onPressUp != null)
			this.onPressUp();
		if(this.onMoveDelta != null)
			this.onMoveDelta(Vector2.zero);
	}
	
	[ContextMenu("RecalculateBounds")]
	public void RecalculateBounds()
	{	
		this._gizmoBounds = NGUIMath.CalculateAbsoluteWidgetBounds(this.transform);
		// The rectangle spans the x-y footprint of the bounds from its minimum corner; depth is
		// ignored.
		this._frameTouch = new Rect(this._gizmoBounds.center.x - this._gizmoBounds.extents.x, this._gizmoBounds.center.y - this._gizmoBounds.extents.y, this._gizmoBounds.size.x, this._gizmoBounds.size.y);
	}
	
}
