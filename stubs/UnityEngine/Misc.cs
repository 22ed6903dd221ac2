// Stand-in for Unity's API (UnityEngine): Debug (to the console), Application, Screen,
// SystemInfo (read from this machine), the Android Java bridge (absent off Android, as in the
// editor), and the empty UnityEngine.Experimental.Director namespace that a file names.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, "");
        public static void LogWarning(object message) => Write(LogType.Warning, message, "");
        public static void LogError(object message) => Write(LogType.Error, message, Environment.StackTrace);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, stackTrace, type);
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage { English = 10, Russian = 30, Unknown = 42 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Every Debug message and every exception the engine catches in a message, coroutine or posted action.</summary>
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        public static bool isPlaying => true;
        public static string persistentDataPath { get; internal set; } = "";
        /// <summary>This machine's platform unless the host sets another (UnityHost.SetPlatform).</summary>
        public static RuntimePlatform platform { get; internal set; } =
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        /// <summary>English unless the host sets another (UnityHost.SetLanguage).</summary>
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;

        /// <summary>Nothing is rendered: the "screenshot" is an empty file in persistentDataPath, as Unity writes it there on a device.</summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
    }

    /// <summary>A portrait phone screen unless the host sets another (UnityHost.SetScreen).</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static float dpi { get; internal set; } = 320f;
    }

    public static class SystemInfo
    {
        public static string deviceModel => RuntimeInformation.OSArchitecture + " PC";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static int processorCount => Environment.ProcessorCount;
        /// <summary>MHz from /proc/cpuinfo where there is one, else 0 (unknown).</summary>
        public static int processorFrequency
        {
            get
            {
                try
                {
                    var line = File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("cpu MHz"));
                    return line == null ? 0 : (int)double.Parse(line.Substring(line.IndexOf(':') + 1), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception) { return 0; }
            }
        }
        /// <summary>MB of memory available to this process.</summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static bool supportsGyroscope => false;
    }

    /// <summary>There is no Java VM off Android: as in Unity's editor, creating one throws.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw new Exception("AndroidJavaObject: no Java VM on this platform (" + className + ")"); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => throw new InvalidOperationException();
        public void CallStatic(string methodName, params object[] args) => throw new InvalidOperationException();
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => throw new InvalidOperationException();
        public FieldType GetStatic<FieldType>(string fieldName) => throw new InvalidOperationException();
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Experimental.Director
{
    // A namespace of a referenced assembly exists only through a type in it.
    static class NamespaceMarker { }
}
