/*
 * On-screen joystick. A press inside the touch area moves the stick's base to the finger, and
 * drags move the thumb within radius of that point. The offset becomes a control vector between -1
 * and 1, optionally reshaped per axis by an animation curve. Screen positions are converted to UI
 * coordinates using the screen centre, the aspect ratio and the UIRoot scale. With useVirtualAxis,
 * the vector is written into virtual axes every frame, and disabling releases the stick and
 * flushes a zero value.
 */
using UnityEngine;
using engine.input;
using engine.helpers;
using engine.unity;

public class UIJoystick : MonoBehaviour
{
    public GameObject objThumb;
    public GameObject objContent;
    public UITouchArea touchArea; // объект в которой происходит захват пальца

    public float radius; // максимальный радиус джойстика

    public bool useCurve = false;               // использовать кривую для контроля распределения джойстика
    public AnimationCurve controlCurve;         // как будет распределяться на оси, джойстика
    public bool useVirtualAxis = false;         // использовать поддержку виртуальных осей
    public KeyInput keyJoystickAxisX;           // ось по гориzонтали для виртуального управления
    public KeyInput keyJoystickAxisY;           // ось по вертикали для виртуального управления

    private VirtualInputAxis joystickAxisX;
    private VirtualInputAxis joystickAxisY;

    private Transform _transformThumb;
    private Transform _transformJoystick;

    private Vector2 center;
    private float koefScreen;

    /// <summary>
    /// The UIRoot's horizontal world scale, read once in Start and used by GetUIPosition.
    /// </summary>
    private float _scaleRoot;
    private float _workRadius;

    private Vector2 touchControl; // выходные параметры отклонения джойстика

    private Vector3 startPositionJoystick;

    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so this flag makes that early call do
    /// nothing; Start then calls OnEnable itself once setup is done.
    /// </summary>
    private bool _started;

    // Use this for initialization
    void Start()
    {
        _started = true;
        _transformThumb = objThumb.transform;
        _transformJoystick = objContent.transform;

        startPositionJoystick = _transformJoystick.localPosition;

        // коефициент от UI
        _scaleRoot = GetComponentInParent<UIRoot>().transform.lossyScale.x;

        if(useVirtualAxis)
        {
            joystickAxisX = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)keyJoystickAxisX));
            joystickAxisY = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)keyJoystickAxisY));

        }

        OnEnable();

    }

    void OnEnable()
    {
        if (!_started)
        {
            return;
        }

        ResetPositionJoystick();

        // Unsubscribing first keeps handlers from being added twice, since OnDisable leaves the
        // press handler attached.
        touchArea.onPressDown -= TapDown;
        touchArea.onMove -= Move;
        touchArea.onPressUp -= TapUp;

        touchArea.onPressDown += TapDown;
        touchArea.onMove += Move;
        touchArea.onPressUp += TapUp;
    }

    void OnDisable()
    {
        // The press is still heard while hidden: the controller hides the stick at every press.
        touchArea.onMove -= Move;
        touchArea.onPressUp -= TapUp;
        // Clearing the control and calling Update pushes the zero into the virtual axes at once,
        // because Update does not run while the component is disabled.
        TapUp();
        Update();
    }

    void Update()
    {
        if(useVirtualAxis)
        {
            joystickAxisX.Update(touchControl.x);
            joystickAxisY.Update(touchControl.y);
        }

    }

    public Vector2 Control
    {
        get
        {
            return touchControl;
        }
    }

    private void TapDown(Vector2 pos)
    {
        GetUIPosition(ref pos);
        // The base jumps to the finger and becomes the new centre, and the thumb returns to the
        // middle of the base.
        _transformJoystick.position = pos;
        _transformThumb.localPosition = Vector3.zero;
        center = pos;

        touchControl = Vector2.zero;
    }

    private void TapUp()
    {
        _transformThumb.localPosition = Vector3.zero;

        touchControl = Vector2.zero;
    }

    private void Move(Vector2 pos)
    {
        GetUIPosition(ref pos);
        // Example: with radius 100, an offset of (60,80) has length 100 and gives control
        // (0.6,0.8); an offset of (120,160) is clamped to (60,80), giving the same result.
        Vector2 diffPosition = Vector3.ClampMagnitude(pos - center, radius);
        _transformThumb.position = center + diffPosition;
        _transformJoystick.position = center;

        Vector2 control = diffPosition / radius;
        if (useCurve)
        {
            // The curve is sampled on the magnitude, from 0 to 1, and the sign is restored
            // afterwards, with 0 counted as positive. For example, x = -0.5 with curve(0.5) = 0.25
            // gives -0.25.
            touchControl.x = (control.x >= 0f ? 1 : -1) * controlCurve.Evaluate(Mathf.Abs(control.x));
            touchControl.y = (control.y >= 0f ? 1 : -1) * controlCurve.Evaluate(Mathf.Abs(control.y));
        }
        else
        {
            touchControl = control;
        }
    }

    private void ResetPositionJoystick()
    {
        _transformJoystick.localPosition = startPositionJoystick;
    }

    void GetUIPosition(ref Vector2 position)
    {
        ScreenController scr = ScreenController.Get;
        Vector3 screenCenter = scr.CenterScreen;

        // Moves the origin to the screen centre, then scales by AspectRatio times the UIRoot
        // scale.
        position.x -= screenCenter.x;
        position.y -= screenCenter.y;
        position = position * (scr.AspectRatio * _scaleRoot);
    }
}
