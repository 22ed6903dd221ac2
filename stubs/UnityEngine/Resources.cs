// Stand-in for Unity's API (UnityEngine.Resources): prefabs and text assets read from the
// resources folder that the host names (UnityHost.Init).
//
// A prefab is `<folder>/<path>.txt`, one object a line, children indented under their parent:
//     # comment
//     Root: ComponentA, ComponentB        (the root; it takes the file's name)
//       Child: UILabel                    (a child named "Child" carrying a UILabel)
//         !Hidden#SomeTag: Camera         ('!' = inactive, '#tag' = its tag)
//       Empty                             (a child with no components)
//       Child: Comp | Comp.field=Value    (a value the prefab holds: Resources.Value)
//       Child: Comp | Comp.list=Other     (the object named Other added to a list of objects)
// Components are looked up by simple (or full) type name in the loaded assemblies, the game's first.
// Without such a file: a GameObject carrying the MonoBehaviour named like the path's last part,
// if there is one, else a blank GameObject. Load<T> of an asset type (Texture, Material...) gives a
// blank T; Load<TextAsset> a real file `<folder>/<path>.<any extension>`. A prefab is a template:
// not in the scene, no lifecycle; Instantiate makes live copies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static void Reset() => s_Loaded.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            path = path.Replace('\\', '/').Trim('/');
            string key = systemTypeInstance.FullName + "|" + path;
            if (s_Loaded.TryGetValue(key, out var hit) && hit) return hit;
            Object result;
            string baseName = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(Path.Combine(UnityHost.s_ResourcesFolder, path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, baseName + ".*").OrderBy(f => f).FirstOrDefault() : null;
                if (file == null) return null;
                result = new TextAsset(File.ReadAllBytes(file)) { name = baseName };
            }
            else if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                var go = Prefab(path, baseName);
                result = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) ? go : go.GetComponent(systemTypeInstance);
                if (result == null) return null;
            }
            else if (!systemTypeInstance.IsAbstract)
            {
                result = (Object)Activator.CreateInstance(systemTypeInstance, true);
                result.name = baseName;
            }
            else return null;
            s_Loaded[key] = result;
            return result;
        }

        static GameObject Prefab(string path, string baseName)
        {
            string file = Path.Combine(UnityHost.s_ResourcesFolder, path + ".txt");
            bool was = UnityHost.s_Building;
            UnityHost.s_Building = true;
            try
            {
                var root = new GameObject(baseName);
                if (File.Exists(file)) Parse(root, File.ReadAllLines(file), file);
                else
                {
                    var own = FindType(baseName);
                    if (own != null && typeof(MonoBehaviour).IsAssignableFrom(own) && !own.IsAbstract) root.AddComponent(own);
                }
                return root;
            }
            finally { UnityHost.s_Building = was; }
        }

        static void Parse(GameObject root, string[] lines, string file)
        {
            var stack = new List<KeyValuePair<int, GameObject>>();
            var wirings = new List<KeyValuePair<GameObject, string>>();
            int n = 0;
            foreach (var raw in lines)
            {
                n++;
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                int bar = line.IndexOf('|');
                string wiring = bar < 0 ? null : line.Substring(bar + 1);
                if (bar >= 0) line = line.Substring(0, bar).TrimEnd();
                int indent = line.Length - line.TrimStart().Length;
                int colon = line.IndexOf(':');
                string head = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                string[] comps = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                GameObject go;
                if (stack.Count == 0) go = root;
                else
                {
                    while (stack.Count > 1 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
                    if (stack[stack.Count - 1].Key >= indent)
                        throw new FormatException(string.Format("{0}:{1}: a second root", file, n));
                    go = new GameObject();
                    go.transform.SetParent(stack[stack.Count - 1].Value.transform, false);
                }
                if (head.StartsWith("!")) { go.m_ActiveSelf = false; head = head.Substring(1); }
                int hash = head.IndexOf('#');
                if (hash >= 0) { go.tag = head.Substring(hash + 1).Trim(); head = head.Substring(0, hash).Trim(); }
                if (!ReferenceEquals(go, root)) go.name = head;
                foreach (var c in comps)
                {
                    var type = FindType(c);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                        throw new FormatException(string.Format("{0}:{1}: no component type '{2}'", file, n, c));
                    if (go.GetComponent(type) == null || type.IsSubclassOf(typeof(MonoBehaviour))) go.AddComponent(type);
                }
                stack.Add(new KeyValuePair<int, GameObject>(indent, go));
                if (wiring != null)
                    foreach (var w in wiring.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
                        wirings.Add(new KeyValuePair<GameObject, string>(go, w));
            }
            foreach (var w in wirings) Wire(root, w.Key, w.Value, file);
        }

        // "Comp.list=Target.Method": adds new Element(target, "Method") to the list field of Comp, the
        // target being on this object or its nearest parent with that component.
        // "Comp.field=Value": a value the edited prefab holds (Value).
        static void Wire(GameObject root, GameObject go, string wiring, string file)
        {
            string[] sides = wiring.Split('=');
            string[] left = sides[0].Trim().Split('.'), right = sides[1].Trim().Split('.');
            var comp = go.GetComponent(FindType(left[0]));
            var field = comp == null ? null : comp.GetType().GetField(left[1]);
            var property = comp == null || field != null ? null : comp.GetType().GetProperty(left[1]);
            if (field != null && !typeof(System.Collections.IList).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(comp, Value(root, go, field.FieldType, field.Name, sides[1].Trim(), file));
                return;
            }
            if (property != null && property.CanWrite)
            {
                property.SetValue(comp, Value(root, go, property.PropertyType, property.Name, sides[1].Trim(), file));
                return;
            }
            if (field != null && field.FieldType.IsArray && right.Length == 1)
            {
                // "Comp.array=Child": the array grows by the object named Child (or its component of the element type).
                var element = field.FieldType.GetElementType();
                var named = Named(root, go, right[0]);
                if (named == null) throw new FormatException(string.Format("{0}: cannot wire '{1}'", file, wiring));
                var old = (Array)field.GetValue(comp) ?? Array.CreateInstance(element, 0);
                var grown = Array.CreateInstance(element, old.Length + 1);
                old.CopyTo(grown, 0);
                grown.SetValue(element == typeof(GameObject) ? (object)named : named.GetComponent(element), old.Length);
                field.SetValue(comp, grown);
                return;
            }
            var list = field?.GetValue(comp) as System.Collections.IList;
            if (list != null && right.Length == 1)
            {
                // "Comp.list=Child": the object named Child (or its component of the list's type) joins the list.
                var element = list.GetType().GetGenericArguments()[0];
                var named = Named(root, go, right[0]);
                if (named == null) throw new FormatException(string.Format("{0}: cannot wire '{1}'", file, wiring));
                list.Add(element == typeof(GameObject) ? (object)named : named.GetComponent(element));
                return;
            }
            // The handler's object: this one or its nearest parent with that component, else the first in the prefab.
            Component target = null;
            for (var t = go.transform; t != null && target == null; t = t.parent) target = t.GetComponent(FindType(right[0]));
            target = target ?? root.GetComponentsInChildren<Component>(true).FirstOrDefault(c => c.GetType() == FindType(right[0]));
            if (list == null || target == null) throw new FormatException(string.Format("{0}: cannot wire '{1}'", file, wiring));
            list.Add(Activator.CreateInstance(list.GetType().GetGenericArguments()[0], target, right[1]));
        }

        // A literal (enum member, number, bool, text, a vector as "x y z") for a plain field or
        // property; for a field of a Unity object type the object of that name in the prefab (or its
        // component of the field's type), or "null": left unassigned (Unity's None), a reference that
        // equals null and that Instantiate does not fill.
        static object Value(GameObject root, GameObject go, Type type, string name, string value, string file)
        {
            object v;
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject target = value == "null" ? new GameObject(name) : Named(root, go, value);
                if (target == null) throw new FormatException(string.Format("{0}: no object '{1}' for {2}", file, value, name));
                v = type == typeof(GameObject) ? target : (object)(target.GetComponent(type) ?? (value == "null" ? target.AddComponent(type) : null));
                if (v == null) throw new FormatException(string.Format("{0}: '{1}' has no {2}", file, value, type.Name));
                if (value == "null") { target.m_Destroyed = true; ((Object)v).m_Destroyed = true; }
            }
            else if (type.IsEnum) v = Enum.Parse(type, value);
            else if (type == typeof(Vector3))
            {
                float[] xyz = value.Split(' ').Where(x => x.Length > 0).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                v = new Vector3(xyz[0], xyz[1], xyz[2]);
            }
            else v = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            return v;
        }

        // The object of that name: in the wiring object's own part of the prefab first (a prefab may
        // repeat a part, as a list of cards), else anywhere in it; the root by its own name.
        static GameObject Named(GameObject root, GameObject go, string value)
        {
            Func<GameObject, GameObject> find = from => from.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)
                .FirstOrDefault(g => g.name == value && !ReferenceEquals(g, root));
            return find(go) ?? find(root) ?? (value == root.name ? root : null);
        }

        /// <summary>A type by simple or full name: the game's assembly first, then the stand-ins, then the rest.</summary>
        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            try { Assembly.Load("Game"); } catch (Exception) { }
            var asms = AppDomain.CurrentDomain.GetAssemblies()
                .OrderBy(a => a.GetName().Name == "Game" ? 0 : a == typeof(Object).Assembly ? 1 : 2);
            foreach (var a in asms)
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => x.FullName == name) ?? types.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x));
                if (t != null) break;
            }
            return s_Types[name] = t;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes => m_Bytes;
        public string text => new StreamReader(new MemoryStream(m_Bytes), true).ReadToEnd();
        public override string ToString() => text;
    }
}
