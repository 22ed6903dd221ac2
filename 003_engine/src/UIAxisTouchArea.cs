/*
 * Turns drags inside a UITouchArea into a two-dimensional axis value between -1 and 1, measured
 * from where the press began relative to 90% of the widget's half-size. When useVirtualAxis is on,
 * the value is pushed into registered virtual axes every frame. After release the value eases back
 * to zero at a rate set by sensitivity, or snaps to zero when sensitivity is 0.
 */
using UnityEngine;
using engine.input;
using engine.helpers;


public class UIAxisTouchArea : MonoBehaviour
{
    public UITouchArea TouchArea;

    public KeyInput keyVerticalAxis = KeyInput.None;
    public KeyInput keyHorizontalAxis = KeyInput.None;

    [Range(0,float.MaxValue)]public float sensitivity = 1f;

    public bool useVirtualAxis = false;

    private VirtualInputAxis _verticalAxis;
    private VirtualInputAxis _horizontalAxis;
    /// <summary>
    /// Vector2.zero doubles as "no press", so a press starting exactly at the origin is treated as
    /// released and its value decays.
    /// </summary>
    private Vector2 _toucheStartPos = Vector2.zero;
    private Vector2 _axisValue;
    /// <summary>
    /// Stays at one until RecalculateBoundsFrameTouch runs, so moves in the first 0.1 s are divided
    /// by 1 and reach full deflection almost at once.
    /// </summary>
    private Vector2 _maxToucheExtends = Vector2.one;

    public Vector2 AxisValue{
        get{
            return _axisValue;
        }
    }

    void Awake()
    {
        InitTouchArea();
        InitAxis();
	}

    void OnEnable()
    {
        TouchArea.onPressDown += TapDown;
        TouchArea.onMove += Move;
        TouchArea.onPressUp += TapUp;

        // Bounds are measured 0.1 s after enabling through Invoke, not immediately.
        Invoke("RecalculateBoundsFrameTouch", 0.1f);
    }

    void OnDisable()
    {
        TouchArea.onPressDown -= TapDown;
        TouchArea.onMove -= Move;
        TouchArea.onPressUp -= TapUp;
    }

    void Update()
    {
        if(useVirtualAxis){
            if(_verticalAxis!=null){
                _verticalAxis.Update(_axisValue.y,1f);
            }

            if(_horizontalAxis!=null){
                _horizontalAxis.Update(_axisValue.x,1f);
            }
        }

        // Example: with sensitivity 2 at 60 fps, each frame lerps about 0.033 of the way to zero,
        // so a value of 1 drops to about 0.5 after roughly 20 frames.
        if(sensitivity != 0 && _toucheStartPos ==Vector2.zero){
            _axisValue = Vector2.Lerp(_axisValue, Vector2.zero, Time.deltaTime * sensitivity);
        }
    }

    private void RecalculateBoundsFrameTouch()
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(UICamera.currentCamera.transform, this.transform);
        // Full deflection is reached at 90% of the half-size; for example, a 200-unit-wide area
        // has an x extent of 100, giving 90 units for a value of 1.
        _maxToucheExtends = new Vector2 (b.extents.x * 0.9f, b.extents.y * 0.9f); 
    }

    private void InitTouchArea(){
        if(TouchArea == null)
        {
            TouchArea = GetComponentInChildren<UITouchArea>();
        }
    } 

    private void InitAxis()
    {
        _axisValue = Vector2.zero;
        // Axes are registered only if useVirtualAxis is set before Awake and the key is not None;
        // otherwise the null checks in Update skip them.
        if(useVirtualAxis){
            if(keyVerticalAxis != KeyInput.None){
                _verticalAxis = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)keyVerticalAxis));
            }
            if(keyHorizontalAxis != KeyInput.None){
                _horizontalAxis = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)keyHorizontalAxis));
            }
        }
    }

    private void TapDown(Vector2 pos)
    {
        _axisValue = Vector2.zero;
        _toucheStartPos = pos;
        
    }

    private void TapUp()
    {
        _toucheStartPos = Vector2.zero;

        // With sensitivity 0, Update runs no decay, so the value has to be cleared here.
        if(sensitivity == 0)
        {
            _axisValue = Vector2.zero;
        }
    }

    private void Move(Vector2 pos)
    {
        // Example: a start x of 100, a current x of 145 and an extent of 90 give 0.5, while a drag
        // of 200 units clamps to 1.
        _axisValue.x = Mathf.Clamp((pos.x - _toucheStartPos.x) / _maxToucheExtends.x, -1f, 1f);
        _axisValue.y = Mathf.Clamp((pos.y - _toucheStartPos.y) / _maxToucheExtends.y, -1f, 1f);
    }
}
