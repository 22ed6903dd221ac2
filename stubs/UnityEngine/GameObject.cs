// Stand-in for Unity's API (UnityEngine.GameObject): components, activation with
// Awake/OnEnable/OnDisable, tags and layers, the Find* lookups over the live objects, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Template;        // a prefab asset (or a clone being wired): not in the scene, no lifecycle
        internal bool m_DontDestroy;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_Template = UnityHost.s_Building;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            if (!m_Template) UnityHost.s_Live.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when a tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string t) => tag == t;

        #region Activation
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Template || m_Destroyed) return false;
                for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            SyncTree();
        }

        /// <summary>Calls Awake/OnEnable/OnDisable wherever the hierarchy's active state changed.</summary>
        internal void SyncTree()
        {
            foreach (var mb in Behaviours()) mb.Sync();
            foreach (var t in m_Transform.m_Children.ToArray()) t.gameObject.SyncTree();
        }

        internal MonoBehaviour[] Behaviours() => m_Components.OfType<MonoBehaviour>().ToArray();

        /// <summary>A wired clone (or template) joins the scene: registry, then lifecycle.</summary>
        internal void MakeLive()
        {
            Walk(this, g =>
            {
                g.m_Template = false;
                UnityHost.s_Live.Add(g);
                foreach (var mb in g.Behaviours()) UnityHost.s_Behaviours.Add(mb);
            });
            SyncTree();
        }

        static void Walk(GameObject g, Action<GameObject> a)
        {
            a(g);
            foreach (var t in g.m_Transform.m_Children) Walk(t.gameObject, a);
        }
        #endregion

        #region Components
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            if (c is Transform nt)
            {
                // A RectTransform takes the place of the plain Transform.
                var old = m_Transform;
                nt.localPosition = old.localPosition; nt.localRotation = old.localRotation; nt.localScale = old.localScale;
                nt.m_Parent = old.m_Parent;
                if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
                nt.m_Children.AddRange(old.m_Children);
                foreach (var ch in old.m_Children) ch.m_Parent = nt;
                m_Components[0] = m_Transform = nt;
                return nt;
            }
            m_Components.Add(c);
            if (c is MonoBehaviour mb && !m_Template)
            {
                UnityHost.s_Behaviours.Add(mb);
                mb.Sync();
            }
            return c;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Gather(this, includeInactive, list);
            return list.ToArray();
        }

        static void Gather<T>(GameObject g, bool inactive, List<T> list)
        {
            if (!inactive && !g.activeInHierarchy) return;
            list.AddRange(g.m_Components.OfType<T>());
            foreach (var t in g.m_Transform.m_Children) Gather(t.gameObject, inactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        #endregion

        #region Messages
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var mb in Behaviours()) received |= mb.Message(methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
        }
        #endregion

        #region Find
        /// <summary>
        /// This stub compares the whole name only, while Unity's Find treats a name containing '/'
        /// as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => UnityHost.s_Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// Here a tag with no match gives null, or an empty array, whereas Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => UnityHost.s_Live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => UnityHost.s_Live.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        #endregion
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
