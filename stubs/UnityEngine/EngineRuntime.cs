// Engine stand-in internals: object registry, lifecycle calls, messages, Invoke, coroutines, Destroy and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static int s_Suspend;
        internal static bool s_CreatingAsset;
        static readonly List<MonoBehaviour> s_PendingRefresh = new List<MonoBehaviour>();

        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const string MsgAwake = "Awake", MsgOnEnable = "OnEnable", MsgStart = "Start", MsgUpdate = "Update", MsgLateUpdate = "LateUpdate",
            MsgOnDisable = "OnDisable", MsgOnDestroy = "OnDestroy", MsgOnLevelWasLoaded = "OnLevelWasLoaded";

        // ---------- registry ----------
        internal static void Register(GameObject go)
        {
            if (s_CreatingAsset) { go.m_IsAsset = true; return; }
            s_Objects.Add(go);
        }
        internal static List<GameObject> LiveObjects() { return s_Objects; }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in SafeTypes(a))
                    if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return s_Types[name] = t;
            throw new ArgumentException("AddComponent: no class named " + name);
        }
        internal static Type[] SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, t => t != null); }
        }

        // ---------- method lookup and safe calls ----------
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        /// <summary>All instance methods with this name, the most derived first, private ones of base classes included.</summary>
        internal static MethodInfo[] Methods(Type type, string name)
        {
            var key = (type, name);
            MethodInfo[] found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Inst))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            found = list.ToArray();
            s_Methods[key] = found;
            return found;
        }
        static MethodInfo Method(Type type, string name, int paramCount)
        {
            foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == paramCount) return m;
            return null;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
        static void Message(MonoBehaviour mb, string name, object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return;
            object ret = Call(mb, m, args);
            // Any message method that returns an IEnumerator is run as a coroutine here, Update
            // and Awake included. Unity does this only for messages that may be coroutines, such
            // as Start, and reports a script error for an Update written as a coroutine.
            if (ret is IEnumerator && !mb.m_Destroyed) StartCoroutine(mb, (IEnumerator)ret, null);
        }
        /// <summary>Calls a method without parameters by name; used by StartCoroutine(string) and Invoke.</summary>
        internal static object CallByName(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to call " + name + " on " + mb.GetType().Name + ", but no such method exists."); return null; }
            return Call(mb, m, null);
        }

        // ---------- activation: Awake, OnEnable, OnDisable ----------
        internal static void Refresh(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || mb.m_GameObject == null || mb.m_GameObject.m_IsAsset) return;
            if (!mb.m_Registered) { mb.m_Registered = true; s_Behaviours.Add(mb); }
            if (s_Suspend > 0)
            {
                if (!mb.m_Pending) { mb.m_Pending = true; s_PendingRefresh.Add(mb); }
                return;
            }
            GameObject go = mb.m_GameObject;
            if (!mb.m_Awoken && go.activeInHierarchy)
            {
                mb.m_Awoken = true;
                Message(mb, MsgAwake, null);
                if (mb.m_Destroyed) return;
            }
            bool want = mb.m_Awoken && mb.m_Enabled && go.activeInHierarchy;
            if (want && !mb.m_EnabledState) { mb.m_EnabledState = true; s_StartDue = true; Message(mb, MsgOnEnable, null); }
            else if (!want && mb.m_EnabledState) { mb.m_EnabledState = false; Message(mb, MsgOnDisable, null); }
            if (!go.activeInHierarchy) StopCoroutines(mb, null);
        }
        internal static void RefreshTree(GameObject go)
        {
            if (go == null || go.m_IsAsset) return;
            foreach (Component c in go.m_Components.ToArray()) Refresh(c);
            foreach (Transform t in go.m_Transform.m_Children.ToArray()) RefreshTree(t.m_GameObject);
        }
        internal static void BeginSuspend() { s_Suspend++; }
        internal static void EndSuspend()
        {
            if (--s_Suspend > 0) return;
            while (s_PendingRefresh.Count > 0)
            {
                MonoBehaviour[] list = s_PendingRefresh.ToArray();
                s_PendingRefresh.Clear();
                foreach (MonoBehaviour mb in list)
                {
                    mb.m_Pending = false;
                    // held back by a scene build or Instantiate: the object comes through the deserializer
                    if (!mb.m_Awoken && !mb.m_Destroyed) SerializerDefaults(mb, 4);
                    Refresh(mb);
                }
            }
        }

        // ---------- frame phases ----------
        static bool s_StartDue;
        static void RunStarts()
        {
            // only a script enabled since the last pass can be waiting for its Start
            if (!s_StartDue) return;
            s_StartDue = false;
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !mb.m_EnabledState || mb.m_Destroyed) continue;
                    mb.m_Started = true; any = true;
                    Message(mb, MsgStart, null);
                }
            }
        }
        static void ForEachBehaviour(string msg, object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_EnabledState && !mb.m_Destroyed) Message(mb, msg, args);
        }

        // ---------- messages ----------
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!Deliver(go, name, value, hasValue) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
        static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.m_Transform.m_Children) CollectTree(t.m_GameObject, list);
        }
        /// <summary>Calls the method on every script of an active object (disabled scripts included).</summary>
        static bool Deliver(GameObject go, string name, object value, bool hasValue)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo zero = null, one = null;
                foreach (MethodInfo m in Methods(c.GetType(), name))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && zero == null) zero = m;
                    else if (ps.Length == 1 && one == null && (!hasValue || Accepts(ps[0].ParameterType, value))) one = m;
                }
                if (hasValue && one != null) { found = true; Call(c, one, new object[] { value }); }
                else if (zero != null) { found = true; Call(c, zero, null); }
                else if (one != null) { found = true; Call(c, one, new object[] { DefaultOf(one.GetParameters()[0].ParameterType) }); }
                else if (Methods(c.GetType(), name).Length > 0)
                    Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": wrong parameter type");
            }
            return found;
        }
        static bool Accepts(Type t, object value) { return value == null ? !t.IsValueType : t.IsInstanceOfType(value); }
        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        // ---------- Invoke ----------
        class InvokeEntry { public MonoBehaviour Owner; public string Name; public float Time; }
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            s_Invokes.Add(new InvokeEntry { Owner = mb, Name = name, Time = Time.time + delay });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_Invokes.RemoveAll(e => e.Owner == (object)mb && (name == null || e.Name == name));
        }
        static void RunInvokes()
        {
            s_Invokes.Sort((a, b) => a.Time.CompareTo(b.Time));
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || e.Time > Time.time) continue;
                s_Invokes.Remove(e);
                if (!e.Owner.m_Destroyed) CallByName(e.Owner, e.Name);
            }
        }

        // ---------- coroutines ----------
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!mb.m_GameObject.activeInHierarchy || mb.m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = mb, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner != (object)mb) continue;
                if (name != null && co.m_MethodName != name) continue;
                co.m_Done = true;
                s_Coroutines.Remove(co);
            }
        }
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    co.m_Done = true; s_Coroutines.Remove(co);
                    // a coroutine waiting on this one (yield return StartCoroutine(...)) goes on at once
                    foreach (Coroutine waiting in s_Coroutines.ToArray())
                        if (waiting.m_Wait == co && !waiting.m_Done && !waiting.m_Owner.m_Destroyed) Advance(waiting);
                    return;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; s_Coroutines.Remove(co); return; }
                if (co.m_Done) return;
                if (!more) { co.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
                co.m_Wait = y;
                co.m_WaitFrame = Time.s_FrameCount;
                if (y is WaitForSeconds) co.m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }
        static bool Ready(Coroutine co)
        {
            object w = co.m_Wait;
            if (Time.s_FrameCount <= co.m_WaitFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt - 1e-5f;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            // Any other yielded value resumes the coroutine on the next frame's coroutine pass,
            // between Update and LateUpdate. In Unity, WaitForEndOfFrame and WaitForFixedUpdate
            // resume at other points of the frame.
            return true;
        }
        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed) { co.m_Done = true; s_Coroutines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }
        }

        // ---------- Destroy ----------
        class DestroyEntry { public Object Target; public float Time; }
        static readonly List<DestroyEntry> s_DestroyQueue = new List<DestroyEntry>();
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_DestroyQueue.Add(new DestroyEntry { Target = obj, Time = Time.time + delay });
        }
        static void RunDestroys()
        {
            foreach (DestroyEntry e in s_DestroyQueue.ToArray())
            {
                if (e.Time > Time.time + 1e-5f) continue;
                s_DestroyQueue.Remove(e);
                if (!e.Target.m_Destroyed) DestroyNow(e.Target);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray()) Disable(c as MonoBehaviour);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray()) Finish(c as MonoBehaviour);
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components) Forget(c);
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (comp != null)
            {
                Disable(comp as MonoBehaviour);
                Finish(comp as MonoBehaviour);
                Forget(comp);
                if (comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }
        static void Disable(MonoBehaviour mb)
        {
            if (mb == null || !mb.m_EnabledState) return;
            mb.m_EnabledState = false;
            Message(mb, MsgOnDisable, null);
        }
        static void Finish(MonoBehaviour mb)
        {
            if (mb == null || !mb.m_Awoken || mb.m_Destroyed) return;
            Message(mb, MsgOnDestroy, null);
        }
        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            StopCoroutines(mb, null);
            CancelInvoke(mb, null);
            s_Behaviours.Remove(mb);
        }

        // ---------- level loading ----------
        static string s_LoadRequest;
        internal static AsyncOperation s_AsyncLoad;
        internal static string s_LoadedLevelName = "";
        internal static void RequestLoad(string name) { s_LoadRequest = name; }
        internal static AsyncOperation RequestLoadAsync(string name)
        {
            s_AsyncLoad = new AsyncOperation { m_Level = name, m_Frame = Time.s_FrameCount };
            return s_AsyncLoad;
        }
        static void RunLevelLoad()
        {
            AsyncOperation op = s_AsyncLoad;
            if (op != null && Time.s_FrameCount > op.m_Frame)
            {
                op.m_Progress = 0.9f;
                if (op.allowSceneActivation)
                {
                    s_AsyncLoad = null;
                    DoLoadLevel(op.m_Level);
                    op.m_Progress = 1f;
                    op.m_Done = true;
                }
            }
            if (s_LoadRequest != null)
            {
                string name = s_LoadRequest;
                s_LoadRequest = null;
                DoLoadLevel(name);
            }
        }
        static void DoLoadLevel(string name) { DoLoadLevel(name, true); }
        internal static void DoLoadLevel(string name, bool notify)
        {
            int index = SceneIndex(name);
            if (index < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            s_DestroyQueue.RemoveAll(e => e.Target.m_Destroyed);
            s_LoadedLevelName = name;
            BeginSuspend();
            try { s_Scenes[index].Value(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EndSuspend(); }
            if (notify) ForEachAwake(MsgOnLevelWasLoaded, new object[] { index });
        }
        static void ForEachAwake(string msg, object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_EnabledState && !mb.m_Destroyed) Message(mb, msg, args);
        }
    }
}
