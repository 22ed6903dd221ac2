// Stand-in for Unity's API (UnityEngine.Object): names, Unity's rule that a destroyed object
// equals null, Destroy (deferred to the end of the frame), DontDestroyOnLoad and Instantiate
// (clone of a hierarchy, with the prefab rule of ../../../shared/DESIGN.md), plus the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Gives objects Unity's null rule and a queued Destroy. DestroyNow later sends OnDisable and
    /// then OnDestroy across the whole hierarchy, detaches it, and marks every part destroyed.
    /// Instantiate copies a hierarchy while the host is flagged as building and remaps references
    /// inside the copy to the new objects. It then fills null serialized fields by the Prefab rule,
    /// and only after that makes the copy live.
    /// </summary>
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;

        public string name
        {
            get => this is Component c ? c.gameObject?.name : m_Name;
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        static bool IsNull(Object o) => o is null || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && m_Destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => string.Format("{0} ({1})", name, GetType().FullName);

        #region Destroy
        /// <summary>Marks the object; it is destroyed at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_DestroyPending) return;
            obj.m_DestroyPending = true;
            UnityHost.s_ToDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            var root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.m_DontDestroy = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all)
                    foreach (var mb in g.Behaviours()) { if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; mb.Message("OnDisable"); } }
                foreach (var g in all)
                    foreach (var mb in g.Behaviours()) if (mb.m_Awoken) mb.Message("OnDestroy");
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (var g in all)
                {
                    foreach (var c in g.m_Components) Kill(c);
                    Kill(g);
                }
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; mb.Message("OnDisable"); }
                    if (mb.m_Awoken) mb.Message("OnDestroy");
                }
                c.gameObject.m_Components.Remove(c);
                Kill(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var t in go.transform.m_Children.ToArray()) Collect(t.gameObject, all);
        }

        static void Kill(Object o)
        {
            o.m_Destroyed = true;
            if (o is GameObject g) UnityHost.s_Live.Remove(g);
            else if (o is MonoBehaviour mb) { UnityHost.s_Behaviours.Remove(mb); mb.StopAllCoroutines(); mb.CancelInvoke(); }
        }
        #endregion

        #region Instantiate
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                // Copies every instance field, serialized or not, and shares the references they
                // hold, whereas Unity's Instantiate of such an object copies only its serialized
                // data.
                for (var t = original.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, f.GetValue(original));
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject dst;
            bool was = UnityHost.s_Building;
            UnityHost.s_Building = true;   // built as a template first: no lifecycle until it is wired
            try
            {
                dst = CopyTree(src, map, pairs);
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                foreach (var p in pairs) if (p.Value is MonoBehaviour) Prefab.Fill(p.Value, 0);
            }
            finally { UnityHost.s_Building = was; }
            dst.name = src.name + "(Clone)";
            if (position.HasValue) dst.transform.position = position.Value;
            if (rotation.HasValue) dst.transform.rotation = rotation.Value;
            if (!was) dst.MakeLive();
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.m_ActiveSelf = src.m_ActiveSelf;
            if (src.transform is RectTransform) dst.AddComponent<RectTransform>();
            var st = src.transform; var dt = dst.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            map[src] = dst; map[st] = dt;
            pairs.Add(new KeyValuePair<Component, Component>(st, dt));
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var n = dst.AddComponent(c.GetType());
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var child in st.m_Children) CopyTree(child.gameObject, map, pairs).transform.SetParent(dt, false);
            return dst;
        }

        // Types of the stand-ins (this assembly) keep their state in plain fields: all are copied.
        // Game types copy their serialized fields, as Unity does.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (stub || Prefab.IsSerialized(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var c = (Array)a.Clone();
                for (int i = 0; i < c.Length; i++) if (c.GetValue(i) is Object e && map.TryGetValue(e, out var me)) c.SetValue(me, i);
                return c;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) c.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : Copy(e, map));
                return c;
            }
            // A [Serializable] class held directly in a field, or as an element of an array, comes
            // back as the same instance, so the clone and the original share it, where Unity gives
            // the clone its own copy.
            return v;
        }

        // A [Serializable] class in a list (an NGUI callback) is copied with its references remapped.
        static object Copy(object e, Dictionary<Object, Object> map)
        {
            if (e == null || e is string || !e.GetType().IsDefined(typeof(SerializableAttribute), false)) return e;
            var c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(e.GetType());
            foreach (var f in e.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(c, Remap(f.GetValue(e), map));
            return c;
        }
        #endregion
    }

    // The prefab rule: a serialized field that an edited prefab would have wired but that is
    // still null gets a blank object of its type (see DESIGN.md, "Prefabs").
    static class Prefab
    {
        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
            && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        internal static void Fill(Component c, int depth)
        {
            for (var t = c.GetType(); t != null && (t.Namespace ?? "").Split('.')[0] != "UnityEngine"; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f) && f.GetValue(c) is null)
                    {
                        var v = Blank(f.FieldType, f.Name, c.gameObject, depth);
                        if (v != null) f.SetValue(c, v);
                    }
        }

        static object Blank(Type type, string name, GameObject owner, int depth)
        {
            if (type.IsAbstract || type.IsInterface) return null;
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                // A null GameObject or component field gets a new child object, and that child's
                // own fields are filled one level further. Unity instead leaves such a field null.
                // This also runs on every Instantiate.
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    if (depth > 1) return null;
                    var child = new GameObject(name);
                    child.transform.SetParent(owner.transform, false);
                    if (type == typeof(GameObject)) return child;
                    if (type == typeof(Transform)) return child.transform;
                    var comp = child.AddComponent(type);
                    if (comp is MonoBehaviour) Fill(comp, depth + 1);
                    return comp;
                }
                // Any other Object type gets a new instance named after the field, where Unity
                // leaves the field null.
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }
}
