/*
 * Watches for two quick taps close together inside a UI widget's area and asks the player camera
 * to change state at the point between them. Each frame, taps that begin inside the area are
 * recorded with their screen position and time, and entries older than 0.25 s are dropped. As soon
 * as two entries remain, the last two are compared and the list is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using engine.input;
using engine.events;

[ExecuteInEditMode]
public class UITouchAreaChainTouchAuto : MonoBehaviour {
	private Rect _frameTouch;
	private Bounds _gizmoBounds;
	
	/// <summary>
	/// Maximum screen distance, in pixels, allowed between the two taps.
	/// </summary>
	public float LimitDistance = 100f;
	
	//single	
	private List<KeyValuePair<Vector3, float>> _registeredTouches = new List<KeyValuePair<Vector3, float>>();
	
	private void OnEnable()
	{
		this.Invoke("RecalculateBounds", 0.1f);
	}

	private void Update()
	{
		if(Application.isPlaying)
		{
			this.UpdateTouchesInput();
		}
		else
		{
			this.RecalculateBounds();
			return;
		}
	}
	
	private void UpdateTouchesInput()
	{	
        // Returns -1 when idle and the list size otherwise, so any value under 2 means there is no
        // pair yet.
        int count = this.FillCheckTouchesState();
        if (count < 2)
            return;

        Vector3 pos1 = this._registeredTouches[count - 2].Key;
        Vector3 pos2 = this._registeredTouches[count - 1].Key;
        // The list is cleared before the distance test, so a pair that is too far apart is
        // discarded rather than kept for the next tap.
        this._registeredTouches.Clear();

        Vector3 delta = (pos2 - pos1);
        float distance = delta.magnitude;
        if (distance > this.LimitDistance)
            return;

        var args = ChangePlayerCameraStateEventArgs.CacheEvent;
        args.needState = PlayerCameraController.State.ALIGN_ON_NORTH_OR_ALIGN_ON_ASS_PLAYER;
        // The midpoint is in screen pixels: taps at (100,200) and (140,230) are 50 px apart and
        // give (120,215).
        args.position = pos1 + delta * 0.5f;
        ChangePlayerCameraStateEvent.GlobalDispatch(args);
	}
	
	private int FillCheckTouchesState()
	{
		if(Input.touchCount == 0 && this._registeredTouches.Count == 0)
			return -1;

		// Taps are recorded only while exactly one finger is down.
		if(Input.touchCount == 1)
		{
			Touch touch = Input.touches[0];
			if(touch.phase == TouchPhase.Began && this.InArea(touch.position))
				this._registeredTouches.Add(new KeyValuePair<Vector3, float>(touch.position, Time.time));
		}

		for(int i = 0; i < this._registeredTouches.Count; i++)
		{
			float differenceTime = Time.time - this._registeredTouches[0].Value;
			if(differenceTime > 0.25f)
			{
                this._registeredTouches.RemoveAt(i--);
            }
		}
		
		return this._registeredTouches.Count;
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
