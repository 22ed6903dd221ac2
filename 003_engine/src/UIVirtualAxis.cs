/*
 * Drives a registered virtual axis from press-and-hold UI controls, each pushing it in one
 * direction. While one instance is held, the axis moves toward that instance's direction; after
 * release, the instance with id 1 eases the shared axis back to zero. A static id records which
 * instance holds the press, so the others ignore presses meanwhile.
 */
using UnityEngine;
using engine.input;

public class UIVirtualAxis : MonoBehaviour
{
    public enum DirectionalAxis
    {
        Forward = 1,
        Backward = -1
    }

    enum AxisState
    {
        Up = 0,
        Down = 1
    }

    public KeyInput typeButton;
    public VirtualInputAxis virtAxis;
    public DirectionalAxis directionalAxis = DirectionalAxis.Forward;
    public float sensitivity = 1f;

    /// <summary>
    /// Counts the enabled instances; ids are handed out in first enable order and kept across
    /// disable and enable. Only instance 1 eases the axis back after release.
    /// </summary>
    private static int _storageIdAxis = 0;
    private static int _currentIdActiveAxis = 0;
    private int _idAxis;
    private float _directionalAxis;
    private AxisState _currentAxisState;


    void OnEnable()
    {
        _storageIdAxis = _storageIdAxis + 1;
        if (this._idAxis == 0) this._idAxis = _storageIdAxis;
        this.virtAxis = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)this.typeButton));
    }

    void OnDisable()
    {
        // Decrements the counter without changing this instance's id; a press held here ends, so
        // the other instances take presses again.
        _storageIdAxis = Mathf.Max(0, _storageIdAxis - 1);
        if (_currentIdActiveAxis == this._idAxis) _currentIdActiveAxis = 0;
        this._currentAxisState = AxisState.Up;
    }

    void Update()
    {
        float currentValueAxis = this.virtAxis.AxisValue;
        if (this._currentAxisState == UIVirtualAxis.AxisState.Down)
        {
            // Lerping from v to v+dir by t adds dir*t. At 60 fps with sensitivity 1, each frame
            // adds about 0.0167, so the axis reaches ±1 in about a second.
            currentValueAxis = Mathf.Clamp(Mathf.Lerp(currentValueAxis, currentValueAxis + this._directionalAxis, Time.deltaTime * this.sensitivity), -1f, 1f);
            this.virtAxis.Update(currentValueAxis, 1f);
        }
        else if (currentValueAxis != 0 && _currentIdActiveAxis == 0 && _idAxis == 1)
        {
            // Eases back from the axis's current sign, whichever instance pushed it.
            float lastDirectionalAxis = Mathf.Sign(currentValueAxis);
            if (lastDirectionalAxis != this._directionalAxis)
                this.InitDirectionalAxis((DirectionalAxis)lastDirectionalAxis);

            currentValueAxis = Mathf.Lerp(currentValueAxis, currentValueAxis - this._directionalAxis, Time.deltaTime * this.sensitivity);
            // Stops at zero instead of overshooting: 0.01 minus a 0.0167 step gives -0.0067, whose
            // sign differs, so 0 is written.
            if (lastDirectionalAxis != Mathf.Sign(currentValueAxis))
                currentValueAxis = 0f;

            this.virtAxis.Update(currentValueAxis, 1f);
        }
    }

    /// <summary>
    /// Press and release callback. It only sets the state and direction; Update writes the axis
    /// value.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (this.virtAxis == null)
            return;

        if (_currentIdActiveAxis != 0 && _currentIdActiveAxis != this._idAxis)
            return;

        if (isDown)
        {
            _currentIdActiveAxis = this._idAxis;
            this._currentAxisState = AxisState.Down;
            this.InitDirectionalAxis(this.directionalAxis);
        }
        else
        {
            this._currentAxisState = AxisState.Up;
            _currentIdActiveAxis = 0;
        }
    }

    void InitDirectionalAxis(DirectionalAxis dirAxis)
    {
        // Mathf.Sign results of 1 and -1 cast directly to Forward and Backward because the enum
        // values match.
        this._directionalAxis = dirAxis == DirectionalAxis.Forward ? 1f : -1f;
    }
}
