using UnityEngine;

/// <summary>
/// Turns the AR camera with the device's gyroscope while active. The camera's parent is tilted so
/// that the device's attitude (right-handed) maps onto Unity's left-handed axes.
/// </summary>
public class GyroController
{
    #region Singletone
    private GyroController() { }
    private static GyroController _instance = null;
    public static GyroController Get
    {
        get { return _instance ?? (_instance = new GyroController()); }
    }
    #endregion

    private GameObject _camera;
    private bool _active;

    /// <summary>
    /// Without the gyroscope the camera looks straight ahead: its own tilt undoes its parent's.
    /// </summary>
    public Vector3 GetStartCameraRotation
    {
        get { return new Vector3(-90f, 0f, 0f); }
    }

    public Vector3 GetStartCameraParentRotation
    {
        get { return new Vector3(90f, 0f, 0f); }
    }

    public bool active
    {
        get { return _active; }
        set
        {
            _active = value;
            Input.gyro.enabled = value;
        }
    }

    public void SetCamera(GameObject cameraObject)
    {
        _camera = cameraObject;
    }

    /// <summary>
    /// Called by hand: copies the gyroscope's attitude to the camera.
    /// </summary>
    public void Update()
    {
        if (!_active || _camera == null)
            return;

        Quaternion q = Input.gyro.attitude;
        _camera.transform.localRotation = new Quaternion(q.x, q.y, -q.z, -q.w);
    }

    public void Free()
    {
        active = false;
        _camera = null;
    }
}
