// Stand-in for Unity's API (UnityEngine.SceneManagement, AsyncOperation, UnityEngine.Events.UnityAction).
// Scenes are not written: loading one gives an empty scene, or, where the resources folder has
// `Scenes/<name>.txt` (one prefab path a line, '#' comments), the instances of those prefabs as its
// root objects. A single load destroys every root object not kept by DontDestroyOnLoad; the load
// happens at the start of the next frame, then activeSceneChanged and sceneLoaded fire.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone => m_Done;
        /// <summary>0 while queued, 0.9 when held by allowSceneActivation = false, 1 when done.</summary>
        public float progress => m_Done ? 1f : allowSceneActivation ? 0f : 0.9f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        static Scene s_Active;
        static readonly List<KeyValuePair<AsyncOperation, KeyValuePair<string, LoadSceneMode>>> s_Pending = new List<KeyValuePair<AsyncOperation, KeyValuePair<string, LoadSceneMode>>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            s_Pending.Add(new KeyValuePair<AsyncOperation, KeyValuePair<string, LoadSceneMode>>(op, new KeyValuePair<string, LoadSceneMode>(sceneName, mode)));
            return op;
        }

        internal static void Reset(string firstScene)
        {
            s_Pending.Clear();
            sceneLoaded = null;
            activeSceneChanged = null;
            s_Active = new Scene(firstScene);
        }

        /// <summary>Called at the start of a frame: runs the loads queued so far, in order, up to one held by allowSceneActivation.</summary>
        internal static void LoadPending()
        {
            while (s_Pending.Count > 0 && s_Pending[0].Key.allowSceneActivation)
            {
                var p = s_Pending[0];
                s_Pending.RemoveAt(0);
                var scene = new Scene(p.Value.Key);
                if (p.Value.Value == LoadSceneMode.Single)
                {
                    foreach (var g in UnityHost.s_Live.Where(g => g.transform.parent == null && !g.m_DontDestroy).ToArray())
                        Object.DestroyNow(g);
                    var old = s_Active;
                    s_Active = scene;
                    activeSceneChanged?.Invoke(old, scene);
                }
                var content = Resources.Load<TextAsset>("Scenes/" + scene.name);
                if (content != null)
                    foreach (var path in content.text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
                        Object.Instantiate(Resources.Load<GameObject>(path)).name = path.Substring(path.LastIndexOf('/') + 1);
                p.Key.m_Done = true;
                sceneLoaded?.Invoke(scene, p.Value.Value);
            }
        }
    }
}
