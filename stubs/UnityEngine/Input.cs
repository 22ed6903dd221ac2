// Stand-in for Unity's API (UnityEngine.Input and its types): touches, mouse, keys, axes,
// accelerometer, gyroscope, compass and location, all set by the host through UnityHost.Set*.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds input state written by the host. The Down and Up queries compare the current mouse
    /// buttons and keys with the copy that EndFrame takes, so each edge is seen for exactly one
    /// frame.
    /// </summary>
    public static class Input
    {
        internal static Touch[] s_Touches = new Touch[0];
        internal static readonly bool[] s_Mouse = new bool[3], s_MouseBefore = new bool[3];
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysBefore = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Touch GetTouch(int index) => s_Touches[index];

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => s_Mouse[button];
        public static bool GetMouseButtonDown(int button) => s_Mouse[button] && !s_MouseBefore[button];
        public static bool GetMouseButtonUp(int button) => !s_Mouse[button] && s_MouseBefore[button];

        public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key) && !s_KeysBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !s_Keys.Contains(key) && s_KeysBefore.Contains(key);
        /// <summary>
        /// An axis name that was never set gives 0 here, where Unity throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v : 0f;

        public static Vector3 acceleration { get; internal set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Compass compass { get; } = new Compass();
        public static LocationService location { get; private set; } = new LocationService();

        internal static void Reset()
        {
            s_Touches = new Touch[0];
            for (int i = 0; i < 3; i++) s_Mouse[i] = s_MouseBefore[i] = false;
            s_Keys.Clear(); s_KeysBefore.Clear(); s_Axes.Clear();
            mousePosition = acceleration = Vector3.zero;
            location = new LocationService();
            compass.trueHeading = 0f;
        }

        /// <summary>After a frame: edges are spent; ended touches go, the others stand still until the host moves them.</summary>
        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) s_MouseBefore[i] = s_Mouse[i];
            s_KeysBefore.Clear(); s_KeysBefore.UnionWith(s_Keys);
            var left = new List<Touch>();
            foreach (var t in s_Touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                var s = t;
                s.phase = TouchPhase.Stationary;
                s.deltaPosition = Vector2.zero;
                left.Add(s);
            }
            s_Touches = left.ToArray();
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode { None = 0, Escape = 27, V = 118 }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }

    /// <summary>The device's heading, in degrees from north, that the host sets.</summary>
    public class Compass
    {
        public bool enabled { get; set; }
        public float trueHeading { get; internal set; }
    }

    public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2, Failed = 3 }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
        public float altitude { get; internal set; }
        public float horizontalAccuracy { get; internal set; }
        public double timestamp { get; internal set; }
    }

    /// <summary>The device's location: enabled by the user, running once started, at the position the host sets.</summary>
    public class LocationService
    {
        public bool isEnabledByUser => true;
        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
        public LocationInfo lastData { get; internal set; }

        /// <summary>
        /// Goes to Running at once, with no Initializing step as Unity has on a device, and the
        /// overload below ignores both of its arguments.
        /// </summary>
        public void Start() => status = LocationServiceStatus.Running;
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) => Start();
        public void Stop() => status = LocationServiceStatus.Stopped;
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
