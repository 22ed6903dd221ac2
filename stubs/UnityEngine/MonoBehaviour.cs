// Stand-in for Unity's API (UnityEngine.MonoBehaviour): the messages (Awake, OnEnable, Start,
// Update, ... found by name through reflection, any visibility), coroutines and their yield
// instructions, Invoke/CancelInvoke/IsInvoking by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds message methods by name through reflection, caches them per type and name, and calls
    /// them, starting any IEnumerator they return as a coroutine. Sync drives Awake, OnEnable and
    /// OnDisable from the object's active and enabled flags. Coroutines and Invoke requests go into
    /// the host's shared lists. Each Coroutine keeps a stack of nested enumerators and resumes only
    /// once the thing it last yielded is ready.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_OnEnableCalled, m_Started;

        #region Messages
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Calls the message method of that name (0 or 1 parameter) if the type declares one.</summary>
        internal bool Message(string name, object arg = null, bool hasArg = false)
        {
            var type = GetType();
            var key = (type, name);
            if (!s_Methods.TryGetValue(key, out var found))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
                    if (ms.Length > 0) found = ms;
                }
                s_Methods[key] = found = found ?? new MethodInfo[0];
            }
            if (found.Length == 0) return false;
            var method = found.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? found[0];
            try
            {
                var result = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return true;
        }

        /// <summary>Awake once the object is active, then OnEnable/OnDisable as the active and enabled state changes.</summary>
        internal void Sync()
        {
            if (m_Destroyed || gameObject == null || gameObject.m_Template) return;
            if (!m_Awoken && gameObject.activeInHierarchy) { m_Awoken = true; Message("Awake"); }
            bool act = gameObject.activeInHierarchy;
            bool on = m_Awoken && act && m_Enabled && !m_Destroyed;
            if (on && !m_OnEnableCalled) { m_OnEnableCalled = true; Message("OnEnable"); }
            else if (!on && m_OnEnableCalled) { m_OnEnableCalled = false; Message("OnDisable"); }
            if (!act) StopAllCoroutines();
        }
        #endregion

        #region Coroutines
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
                return null;
            }
            var c = new Coroutine(this, routine);
            UnityHost.s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in UnityHost.s_Coroutines) if (ReferenceEquals(c.m_Owner, this) && c.m_Root == routine) c.m_Done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in UnityHost.s_Coroutines) if (ReferenceEquals(c.m_Owner, this)) c.m_Done = true;
        }
        #endregion

        #region Invoke
        public void Invoke(string methodName, float time) => UnityHost.s_Invokes.Add(new UnityHost.Invocation { owner = this, method = methodName, due = Time.time + time });
        public void CancelInvoke() => UnityHost.s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => UnityHost.s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
        public bool IsInvoking(string methodName) => UnityHost.s_Invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method == methodName);
        #endregion
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_ResumeFrame;
        float m_ResumeTime;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner; m_Root = routine;
            m_Stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame => m_Wait is WaitForEndOfFrame;

        /// <summary>Whether the coroutine may go on now (in the end-of-frame pass or the ordinary one).</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (m_Wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount < m_ResumeFrame) return false;
            switch (m_Wait)
            {
                case WaitForSeconds _: return Time.time >= m_ResumeTime;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                default: return true;
            }
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Owner == null) { m_Done = true; return; }
                var top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); m_Done = true; return; }
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) m_Done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = y;
                m_ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) m_ResumeTime = Time.time + w.m_Seconds;
                return;
            }
        }
    }
}
