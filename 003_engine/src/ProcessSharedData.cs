/*
 * Holds the per-player state that a controller's processes share: player kind, moving state and
 * type, input-block flags, compass and camera values, screen metrics and callbacks. Each
 * controller creates one instance in its Awake.
 */
using System;
using UnityEngine;
using engine.controllers;

public sealed class ProcessSharedData
{
	public enum TypePlayer
    {
        My,
        Enemy,
        Bot
    }

	public enum MovingState
    {
        Stay,
        Moving
    }

    public enum TypeMoving
    {
        GPS,
        Joystick
    }

	public TypePlayer  		typePlayer;
    public MovingState 		currentMovingState;
    public TypeMoving  		currentTypeMoving;
    public PlayerControlController fpController;

	/// <summary>
	/// Starts true; the camera's compass following waits until it is cleared.
	/// </summary>
	public bool isBlockAsmUpdateMapByFirstLoading = true;

    public bool isInputBlockByWindow;
    public bool isInputBlockByScreen;
    public bool isInputBlockByPortal;
    public bool isInputBlockByTutorial;

    public float  compassHeading;
    public float  touchSensivity;
  	
	public GPSKalmanFilter rawMovement = new GPSKalmanFilter();
	public Transform PlayerTransformForGPS;

	public Vector2				  camRotation = Vector2.zero;
	public bool autoRotate  = true;

    public float 	screenAspect     	= 1.0f;
    public Vector3 	centerScreen    	= Vector3.zero;
    public Vector3 	playerScreenPosition= Vector3.zero;

	public Action<MovingState> 	OnChangeMovingState = delegate(MovingState MovingState) {};
	public Action 				OnAtsralDoubleComplete = delegate() {};

	public ProcessSharedData(PlayerControlController controller)
	{
       screenAspect    = engine.unity.ScreenController.Get.AspectRatio;
	   // Screen centre in aspect-scaled units: a 1080 by 1920 screen with aspect 1 gives (540,
	   // 960).
	   centerScreen    = new Vector3(Screen.width * screenAspect * 0.5f, Screen.height * screenAspect * 0.5f);
       // Sensitivity shrinks as aspect grows; for example, aspect 2 gives 0.45.
       touchSensivity  = 0.9f / screenAspect;
	   fpController = controller;
	   PlayerTransformForGPS=fpController.CachedTransform;
	}

	/// <summary>
	/// True when any of the four block flags is set.
	/// </summary>
	public bool isInputBlockProcess
    {
        get
        {
            return isInputBlockByWindow
                   || isInputBlockByScreen
                   || isInputBlockByPortal
                   || isInputBlockByTutorial;
        }
    }

	public void Release()
	{
	}

	public void SetTypeMoving(TypeMoving typeMoving)
    {
        // Setting the same type again does nothing, so the HUD is not refreshed.
        if (currentTypeMoving == typeMoving)
        {
            return;
        }
        currentTypeMoving = typeMoving;
        // The map's HUD shows the joystick or the other control for the new kind of moving.
        if (UIMap.Get != null)
            UIMap.Get.UpdateControl();
    }
}
