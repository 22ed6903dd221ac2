/*
 * Singleton that feeds keyboard and mouse input into engine virtual axes. Init registers the
 * rotate, zoom and two movement axes with VirtualInputController. The private update helpers then
 * write values from Unity's input manager into those axes each time they run. DontDestroyOnLoad
 * keeps its object alive across scene loads, so the registered axes keep receiving values.
 */
using engine.input;
using engine.unity;
using UnityEngine;
using engine.events;


public class KeyboardManager : MonoSingleton<KeyboardManager>
{
    private bool _inFocuse = true;

    private VirtualInputAxis _axisDeltaRotateX;
    private VirtualInputAxis _axisDeltaZoom;
    private VirtualInputAxis _axisMoveX;
    private VirtualInputAxis _axisMoveY;
    private VirtualInputAxis _axisSensRotation;

    protected override void Init()
    {
        DontDestroyOnLoad(gameObject);

        _axisDeltaRotateX = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int) KeyAxisInput.DeltaRotateX));
        _axisDeltaZoom = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int) KeyAxisInput.DeltaZoomCamera));

        _axisMoveX = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int) KeyAxisInput.Horizontal));
        _axisMoveY = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int) KeyAxisInput.Vertical));
    }

    private void UpdateMove()
    {
        _axisMoveX.Update(Input.GetAxis("Horizontal"));
        _axisMoveY.Update(Input.GetAxis("Vertical"));
    }

    private void UpdateCameraProcess()
    {
        // While the left mouse button is held, the raw mouse position (not a delta) goes to the
        // axis with a factor of 150. Once the button is released, Reset clears the axis.
        if (Input.GetMouseButton(0))
        {
            _axisDeltaRotateX.Update(Input.mousePosition, 150f);
        }
        else
        {
            _axisDeltaRotateX.Reset();
        }
		
		// The scroll wheel value is sent on every call whether or not the button is held, with a
		// factor of 100.
		_axisDeltaZoom.Update(Input.GetAxis("Mouse ScrollWheel"), 100f);
    }

    private void UpdateVisibleCursor()
    {
        // The toggle fires on key release, so one press of V flips visibility exactly once.
        if (Input.GetKeyUp(KeyCode.V))
        {
            if (Cursor.visible)
                SetVisibleCursor(false);
            else
                SetVisibleCursor(true);
        }
    }

    private void SetVisibleCursor(bool visible)
    {
        Cursor.visible = visible;
        // A visible cursor is unlocked, and a hidden one is locked to the centre of the game view.
        if (visible)
            Cursor.lockState = CursorLockMode.None;
        else
            Cursor.lockState = CursorLockMode.Locked;
    }


    void OnApplicationFocus( bool focusStatus )
    {
    }

    /// <summary>
    /// Writes zero into the rotate, zoom and both movement axes.
    /// </summary>
    void ResetControl()
    {
        _axisDeltaRotateX.Update(0);
        _axisDeltaZoom.Update(0);

        _axisMoveX.Update(0);
        _axisMoveY.Update(0);
    }
}
