/*
 * Detects a quick second tap inside a UI widget's area, then drives vertical and horizontal
 * virtual axes with that finger's drag. Taps that begin inside the area are stamped with Time.time
 * in a list. Once a second tap lands within 0.25 s, its finger becomes the tracked one, the axes
 * are zeroed at its position, and an optional UITouchArea is disabled. Each later frame sends the
 * finger's movement, scaled by screen width, to the axes. When the finger is gone or canceled,
 * ResetAllState zeroes the axes and re-enables the blocking area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using engine.input;

[ExecuteInEditMode]
public class UITouchAreaChainTouch : MonoBehaviour {
    /// <summary>
    /// Disabled for the length of a gesture; its own OnDisable and OnEnable then reset that area's
    /// state.
    /// </summary>
    public UITouchArea BlockingTouchArea;

	public KeyInput keyDeltaVerticalAxis;
	public KeyInput keyDeltaHorizontalAxis;
	
	public float SensVertHorizAxis = 1f;
	
	private Rect _frameTouch;
	private Bounds _gizmoBounds;
	
	private VirtualInputAxis _deltaVerticalAxis = null;
	private VirtualInputAxis _deltaHorizontalAxis = null;
	
	//single	
	private int _moveTouchID = -1;
	/// <summary>
	/// Holds the finger id and Time.time of each tap that began inside the area. ResetAllState does
	/// not clear these entries; they only expire inside GetCheckTouchesState.
	/// </summary>
	private List<KeyValuePair<int, float>> _registeredTouches = new List<KeyValuePair<int, float>>();
	private Vector2 _pastPositionTouch = Vector2.zero;
	
	//mouse
	private Vector3 _pastPositionMouse = Vector2.zero;
	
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

	private void Start()
	{
		if(this.keyDeltaVerticalAxis != KeyInput.None)
			this._deltaVerticalAxis = engine.input.VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)this.keyDeltaVerticalAxis));
		if(this.keyDeltaHorizontalAxis != KeyInput.None)
			this._deltaHorizontalAxis = engine.input.VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)this.keyDeltaHorizontalAxis));
	}
	
	private void OnEnable()
	{
		this.ResetAllState();
		this.Invoke("RecalculateBounds", 0.1f);
	}

	private void OnDisable()
	{
		this.ResetAllState();
	}

	private void Update()
	{
		if (Application.isPlaying) 
		{
			this.UpdateTouchesInput();
		}
		else 
		{
			// In the editor the rectangle is rebuilt every frame so the red gizmo follows the
			// widget.
			this.RecalculateBounds();
			return;
		}
	}
	
	private void UpdateTouchesInput()
	{	
		if(this._moveTouchID == -1)
		{	
			this._moveTouchID = this.GetCheckTouchesState();
            if (this._moveTouchID != -1)
            {
				for(int i = 0; i < Input.touchCount; i++)
				{
                    Touch touch = Input.touches[i];
                    if (touch.fingerId == this._moveTouchID)
                    {
						this.SetParamsForSingleAxis(Vector2.zero, touch.position);
						if (this.BlockingTouchArea != null)
							this.BlockingTouchArea.enabled = false;
						// If the chosen finger is no longer among the touches, the loop ends
						// without returning and the state is reset.
						return;
					}
                }
                this.ResetAllState();
			}
		}
		else
		{	
			this.ProcessCurrentTouch();
		}
	}
	
	private int GetCheckTouchesState()
	{
		// Exits early only when there is nothing to register and nothing to expire.
		if(Input.touchCount == 0 && this._registeredTouches.Count == 0)
			return -1;

		// Taps are registered only while a single finger is down.
		if(Input.touchCount == 1)
		{
			Touch touch = Input.touches[0];
			if(touch.phase == TouchPhase.Began && this.InArea(touch.position))
				this._registeredTouches.Add(new KeyValuePair<int, float>(touch.fingerId, Time.time));
		}

		int result = -1;

		// Trace: tap A at t=0 gives [A], and i=0 yields -1. Tap B at t=0.2 gives [A,B]; i=0 yields
		// -1 and i=1 yields B, so B is returned. A result at index 0 is always turned into -1, so
		// a lone tap never starts a gesture.
		for(int i = 0; i < this._registeredTouches.Count; i++)
		{
			result = this._registeredTouches[i].Key;
			
			float differenceTime = Time.time - this._registeredTouches[0].Value;
			if(differenceTime > 0.25f)
			{
				// The expired entry is removed and i is stepped back, so the element shifted into
				// slot i is checked next.
				this._registeredTouches.RemoveAt(i--);
				result = -1;
			}
			else
			{
				result = i >= 1 ? result : -1;
			}
		}
		
		return result;
	}
	
	private void ProcessCurrentTouch()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.touches[i];
			if(touch.fingerId == this._moveTouchID)
			{
				this.UpdateTouchesMove( ref touch);
				return;
			}
		}

        // Reached when the tracked finger is no longer reported; this is how an Ended touch
        // finishes the gesture one frame after its last delta.
        this.ResetAllState();
	}

    private void UpdateTouchesMove(ref Touch currentTouch)
    {
		if(this._pastPositionTouch == Vector2.zero)
			this._pastPositionTouch = currentTouch.position;

		Vector2 deltaPosition = currentTouch.position - this._pastPositionTouch;
		// Uses the same width scaling as the touch drag: 108 px on a 1080 px wide screen gives
		// 0.1.
		deltaPosition /= Screen.width;
		
		this.SetParamsForSingleAxis(deltaPosition, currentTouch.position);
		
		this._pastPositionTouch = currentTouch.position;
		
        // Only Canceled resets here; Ended is handled by the reset in ProcessCurrentTouch on the
        // next frame.
        if (currentTouch.phase == TouchPhase.Canceled)
            this.ResetAllState();
    }

	private void UpdateMouseInput()
	{
		if(this._moveTouchID == -1)
		{	
			this._moveTouchID = this.GetCheckMouseState();
			if(this._moveTouchID != -1)
			{
				this._pastPositionMouse = Input.mousePosition;
				this.SetParamsForSingleAxis(Vector2.zero, this._pastPositionMouse);
				if (this.BlockingTouchArea != null)
					this.BlockingTouchArea.enabled = false;
			}
		}
		else
		{	
			this.UpdateMouseMove();
		}
	}
	
	private int GetCheckMouseState()
	{
		if (Input.GetMouseButtonDown(0) && this.InArea(Input.mousePosition))
			this._registeredTouches.Add(new KeyValuePair<int, float>(0, Time.time));

		int result = -1;
		
		for (int i = 0; i < this._registeredTouches.Count; i++)
		{
			result = this._registeredTouches[i].Key;
			
			float differenceTime = Time.time - this._registeredTouches[0].Value;
			if (differenceTime > 0.25f)
			{
				this._registeredTouches.RemoveAt(i--);
				result = -1;
			}
			else
			{
				result = i >= 1 ? result : -1;
			}
		}
		
		return result;
	}
	
	private void UpdateMouseMove()
	{
		Vector3 deltaPosition = Input.mousePosition - this._pastPositionMouse;
		deltaPosition /= Screen.width;
		this.SetParamsForSingleAxis(deltaPosition, Input.mousePosition);
		
		this._pastPositionMouse = Input.mousePosition;
		
		if(Input.GetMouseButtonUp(0))
			this.ResetAllState();
	}
	
	private void ResetAllState()
	{
		this._moveTouchID = -1;
		this._pastPositionTouch = Vector2.zero;
		this._pastPositionMouse = Vector2.zero;
		
		this.ResetSingleAxis();

		// Re-enabling the blocking area lets it take touches again.
		if (this.BlockingTouchArea != null)
			this.BlockingTouchArea.enabled = true;
	}
	
	private bool InArea(Vector2 point)
	{
		point = UICamera.currentCamera.ScreenToWorldPoint(point);
		return this._frameTouch.Contains(point);
	}
	
	[ContextMenu("RecalculateBounds")]
	private void RecalculateBounds()
	{
		this._gizmoBounds = NGUIMath.CalculateAbsoluteWidgetBounds(this.transform);
		this._frameTouch = new Rect(this._gizmoBounds.center.x - this._gizmoBounds.extents.x, this._gizmoBounds.center.y - this._gizmoBounds.extents.y, this._gizmoBounds.size.x, this._gizmoBounds.size.y);
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(this._frameTouch.center, this._frameTouch.size);
	}
}
