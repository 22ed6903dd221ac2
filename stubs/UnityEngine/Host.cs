// Stand-in for Unity's API: the engine's own loop, which Unity runs and the game never sees.
// UnityHost is not Unity's API; it is how a host (the example, the tests) plays the engine:
//   Init(persistentDataPath, resourcesFolder[, firstScene]) - resets the registry, time, scene, input
//       (objects left from an earlier run are destroyed); PlayerPrefs live in persistentDataPath,
//       Resources.Load reads resourcesFolder.
//   Frame() / Frames(n) - one frame: time step, pending scene load, Start for new behaviours, rigidbodies moved, Update,
//       coroutines and Invoke timers, LateUpdate, end-of-frame coroutines, deferred destroys,
//       actions posted from other threads (UnityThreadHelper).
//   Objects - the live GameObjects (not the prefab templates).
//   SetTouches / SetMouse / SetKey / SetAxis / SetAcceleration / SetLocation / SetHeading / SetScreen /
//       SetPlatform / SetLanguage - the device and its input.
//   Pause(bool) / Focus(bool) / Quit() - OnApplicationPause/Focus/Quit to every behaviour.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class UnityHost
    {
        internal static readonly List<GameObject> s_Live = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly ConcurrentQueue<Action> s_MainThread = new ConcurrentQueue<Action>();
        internal static bool s_Building;
        internal static string s_ResourcesFolder = "Resources";

        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due; }

        /// <summary>Seconds of game time per frame (before Time.timeScale).</summary>
        public static float Step { get; set; } = 1f / 30f;

        public static IEnumerable<GameObject> Objects => s_Live.ToArray();

        public static void Init(string persistentDataPath, string resourcesFolder, string firstScene = "Init")
        {
            // The objects of an earlier run are torn down as at a quit: OnDisable, OnDestroy.
            foreach (var g in s_Live.Where(g => g.transform.parent == null).ToArray()) Object.DestroyNow(g);
            foreach (var g in s_Live.ToArray())
            {
                foreach (var c in g.m_Components) c.m_Destroyed = true;
                g.m_Destroyed = true;
            }
            s_Live.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_ToDestroy.Clear();
            while (s_MainThread.TryDequeue(out _)) { }
            s_Building = false;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            s_ResourcesFolder = resourcesFolder;
            Resources.Reset();
            PlayerPrefs.Reset();
            Time.Reset();
            Input.Reset();
            SceneManager.Reset(firstScene);
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            Time.Advance(Step);
            SceneManager.LoadPending();
            var mbs = s_Behaviours.ToArray();
            foreach (var mb in mbs)
                if (mb.m_OnEnableCalled && !mb.m_Started) { mb.m_Started = true; mb.Message("Start"); }
            Physics.Simulate(Time.deltaTime);
            foreach (var mb in mbs) if (mb.m_Started && mb.m_OnEnableCalled) mb.Message("Update");
            RunCoroutines(false);
            foreach (var inv in s_Invokes.Where(i => i.due <= Time.time).ToArray())
                if (s_Invokes.Remove(inv) && inv.owner != null) inv.owner.Message(inv.method);
            foreach (var mb in mbs) if (mb.m_Started && mb.m_OnEnableCalled) mb.Message("LateUpdate");
            RunCoroutines(true);
            while (s_ToDestroy.Count > 0)
            {
                var list = s_ToDestroy.ToArray();
                s_ToDestroy.Clear();
                foreach (var o in list) Object.DestroyNow(o);
            }
            for (int n = s_MainThread.Count; n > 0 && s_MainThread.TryDequeue(out var a); n--)
            {
                try { a(); } catch (Exception ex) { Debug.LogException(ex); }
            }
            Input.EndFrame();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Owner == null) c.m_Done = true;
                else if (!c.m_Done && c.Ready(endOfFrame)) c.Step();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        /// <summary>Runs the action on the main thread during the next frame (UnityThreadHelper's dispatcher).</summary>
        internal static void Post(Action action) => s_MainThread.Enqueue(action);

        #region Application events
        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void Focus(bool focused) => Broadcast("OnApplicationFocus", focused);

        /// <summary>OnApplicationQuit to every behaviour, PlayerPrefs saved, then every object destroyed.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            foreach (var g in s_Live.Where(g => g.transform.parent == null).ToArray()) Object.DestroyNow(g);
        }

        static void Broadcast(string message, object arg)
        {
            foreach (var mb in s_Behaviours.ToArray()) if (mb.m_Awoken && mb) mb.Message(message, arg, arg != null);
        }
        #endregion

        #region Device
        public static void SetTouches(params Touch[] touches) => Input.s_Touches = touches ?? new Touch[0];

        public static void SetMouse(Vector3 position, bool down)
        {
            Input.mousePosition = position;
            Input.s_Mouse[0] = down;
        }

        public static void SetKey(KeyCode key, bool down) { if (down) Input.s_Keys.Add(key); else Input.s_Keys.Remove(key); }
        public static void SetAxis(string axisName, float value) => Input.s_Axes[axisName] = value;
        public static void SetAcceleration(Vector3 acceleration) => Input.acceleration = acceleration;

        public static void SetLocation(double latitude, double longitude)
        {
            var d = Input.location.lastData;
            d.latitude = (float)latitude;
            d.longitude = (float)longitude;
            d.timestamp = Time.realtimeSinceStartup;
            Input.location.lastData = d;
        }

        public static void SetHeading(float degrees) => Input.compass.trueHeading = degrees;

        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width; Screen.height = height; Screen.dpi = dpi;
        }

        public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;
        public static void SetLanguage(SystemLanguage language) => Application.systemLanguage = language;
        #endregion
    }
}
