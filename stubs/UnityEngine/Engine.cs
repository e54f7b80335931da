// The engine loop of the stand-in: object registry, messages, coroutines, Invoke, deferred Destroy, frames in virtual time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<Component> s_live = new List<Component>();          // awoken, not destroyed
        static readonly List<Behaviour> s_pendingStart = new List<Behaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<float, Action>> s_timers = new List<KeyValuePair<float, Action>>();
        static readonly List<Action> s_frameHooks = new List<Action>();
        static readonly List<Action> s_fixedHooks = new List<Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static Action s_sceneWork;

        class InvokeEntry { public MonoBehaviour target; public string method; public float time; public float repeat; }

        internal static void Reset()
        {
            for (int i = 0; i < 5 && s_roots.Count > 0; i++)
                foreach (var r in s_roots.ToArray()) DestroyNow(r);
            s_roots.Clear(); s_live.Clear(); s_pendingStart.Clear(); s_coroutines.Clear(); s_pendingDestroy.Clear();
            s_invokes.Clear(); s_timers.Clear(); s_sceneWork = null;
            Time.Reset();
        }

        /// <summary>Adds a callback run once a frame after Update (tweens, animators, SDK stand-ins).</summary>
        internal static void AddFrameHook(Action a) { if (!s_frameHooks.Contains(a)) s_frameHooks.Add(a); }
        internal static void AddFixedHook(Action a) { if (!s_fixedHooks.Contains(a)) s_fixedHooks.Add(a); }
        internal static void AddTimer(float delay, Action a) { s_timers.Add(new KeyValuePair<float, Action>(Time.time + delay, a)); }

        // ---------------- registry ----------------
        internal static void AddRoot(GameObject go) { if (!go.m_isAsset && !s_roots.Contains(go)) s_roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }
        internal static int RootIndex(GameObject go) { return s_roots.IndexOf(go); }
        internal static IEnumerable<GameObject> Roots() { return s_roots.Where(r => !r.m_destroyed).ToArray(); }
        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in s_roots.ToArray()) Collect(r.transform, list);
            return list;
        }
        static void Collect(Transform t, List<GameObject> list)
        {
            if (t.m_destroyed) return;
            list.Add(t.gameObject);
            foreach (var c in t.m_children) Collect(c, list);
        }

        internal static Component CreateComponent(Type type)
        {
            if (type.IsAbstract) throw new ArgumentException("Cannot add an abstract component: " + type.Name);
            return (Component)Activator.CreateInstance(type, true);
        }

        // ---------------- messages ----------------
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argCount && !mi.IsGenericMethodDefinition) { m = mi; break; }
                if (m != null) break;
            }
            s_methods[key] = m;
            return m;
        }

        /// <summary>Calls a message on a component if its class has it; an exception is logged, as Unity does.</summary>
        internal static bool Send(object c, string name, params object[] args)
        {
            var m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(c, args.Length == 0 ? null : args);
                // Any message whose method returns an IEnumerator is started as a coroutine while
                // the object is active, Awake and Update included; Unity runs Start and event
                // messages as coroutines, but not Awake or Update.
                if (r is IEnumerator e && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }
        internal static bool SendMessageTo(MonoBehaviour mb, string name, object value)
        {
            var m = FindMethod(mb.GetType(), name, 1);
            if (m != null) { Send(mb, name, value); return true; }
            m = FindMethod(mb.GetType(), name, 0);
            if (m != null) { Send(mb, name); return true; }
            return false;
        }
        internal static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---------------- activation ----------------
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            var objects = new List<GameObject>();
            CollectActive(go.transform, objects);
            foreach (var o in objects)
                foreach (var c in o.m_components.ToArray())
                {
                    if (c.m_destroyed || !o.activeInHierarchy) continue;
                    Awaken(c);
                }
        }
        static void CollectActive(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.m_activeSelf) return;
            list.Add(t.gameObject);
            foreach (var c in t.m_children.ToArray()) CollectActive(c, list);
        }
        /// <summary>Awake (once), then OnEnable if enabled; queues Start.</summary>
        internal static void Awaken(Component c)
        {
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                s_live.Add(c);
                Guard(c.EngineAwake);
                if (c is MonoBehaviour) Send(c, "Awake");
                if (c.m_destroyed || !c.gameObject.activeInHierarchy) return;
            }
            if (c is Behaviour b)
            {
                if (!b.enabled) return;
                Enable(b);
            }
        }
        internal static void Enable(Behaviour b)
        {
            if (b is MonoBehaviour) Send(b, "OnEnable");
            if (!b.m_started && !s_pendingStart.Contains(b)) s_pendingStart.Add(b);
        }
        internal static void Disable(Behaviour b)
        {
            if (b is MonoBehaviour) Send(b, "OnDisable");
        }
        internal static void Deactivate(GameObject go)
        {
            var all = new List<GameObject>();
            CollectAll(go.transform, all);
            foreach (var o in all)
                foreach (var c in o.m_components.ToArray())
                {
                    if (!c.m_awoken || c.m_destroyed) continue;
                    if (c is Behaviour b && b.enabled) Disable(b);
                    if (c is MonoBehaviour mb) StopAllCoroutines(mb);
                }
        }
        static void CollectAll(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (var c in t.m_children) CollectAll(c, list);
        }

        // ---------------- destruction ----------------
        internal static void MarkForDestroy(Object o) { if (!s_pendingDestroy.Contains(o)) s_pendingDestroy.Add(o); }
        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                CollectAll(go.transform, all);
                bool wasActive = go.activeInHierarchy;
                foreach (var g in all)
                    foreach (var c in g.m_components.ToArray()) DestroyComponent(c, wasActive && g.activeInHierarchy);
                var p = go.transform.m_parent;
                if (p != null) p.m_children.Remove(go.transform); else s_roots.Remove(go);
                foreach (var g in all) { g.m_destroyed = true; foreach (var c in g.m_components) c.m_destroyed = true; }
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                c.gameObject?.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else o.m_destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            if (c.m_destroyed) return;
            if (c.m_awoken)
            {
                if (active && c is Behaviour b && b.enabled) Disable(b);
                if (c is MonoBehaviour mb) { StopAllCoroutines(mb); CancelInvoke(mb, null); }
                if (c is MonoBehaviour) Send(c, "OnDestroy");
                s_live.Remove(c);
            }
            if (c is Behaviour bh) s_pendingStart.Remove(bh);
            c.m_destroyed = true;
        }

        // ---------------- Instantiate support ----------------
        internal static void CopyComponentFields(Dictionary<Object, Object> map)
        {
            foreach (var kv in map.ToArray())
                if (kv.Key is Component src && !(src is Transform && !(src is RectTransform)))
                    CopyFields(src, kv.Value, src.GetType(), map, 0);
        }
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.IsPublic) return true;
            return f.GetCustomAttribute<SerializeField>() != null;
        }
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    if (TryCopyValue(f.GetValue(src), f.FieldType, map, depth, out var v)) f.SetValue(dst, v);
                }
        }
        static bool TryCopyValue(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (v == null) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            var vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return true;
            if (depth > 8) return false;
            if (v is Array arr)
            {
                var et = vt.GetElementType();
                var copy = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) { TryCopyValue(arr.GetValue(i), et, map, depth + 1, out var e); copy.SetValue(e, i); }
                result = copy; return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = vt.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)v) { TryCopyValue(item, et, map, depth + 1, out var e); list.Add(e); }
                result = list; return true;
            }
            if (vt.IsSerializable && !typeof(Delegate).IsAssignableFrom(vt) && vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                && !(vt.Namespace ?? "").StartsWith("System"))
            {
                var copy = Activator.CreateInstance(vt, true);
                CopyFields(v, copy, vt, map, depth + 1);
                result = copy; return true;
            }
            return false;
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_owner = owner, m_routine = routine };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine handle, string method)
        {
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.m_owner != owner || co.m_done) continue;
                if ((routine != null && co.m_routine == routine) || (handle != null && co == handle) || (method != null && co.m_methodName == method))
                    Finish(co);
            }
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_coroutines.ToArray()) if (co.m_owner == owner) Finish(co);
        }
        static void Finish(Coroutine co) { co.m_done = true; s_coroutines.Remove(co); }

        /// <summary>Runs a coroutine until it yields something to wait for.</summary>
        static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                if (co.m_owner.m_destroyed) { Finish(co); return; }
                var top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                co.m_wait = y;
                switch (y)
                {
                    case null:
                        co.m_waitFrame = Time.frameCount; return;
                    case WaitForSeconds w:
                        co.m_waitUntil = Time.time + w.m_Seconds; return;
                    case WaitForEndOfFrame _:
                    case WaitForFixedUpdate _:
                        co.m_waitFrame = Time.frameCount; return;
                    case Coroutine c:
                        if (c.m_done) continue;
                        return;
                    case AsyncOperation a:
                        if (a.isDone) continue;
                        return;
                    case CustomYieldInstruction cy:
                        if (!cy.keepWaiting) continue;
                        return;
                    case IEnumerator nested:
                        co.m_stack.Push(nested); co.m_wait = null; continue;
                    default:
                        co.m_waitFrame = Time.frameCount; return;
                }
            }
        }
        static bool Ready(Coroutine co, int phase)
        {
            switch (co.m_wait)
            {
                case null: return phase == 0 && Time.frameCount > co.m_waitFrame;
                case WaitForSeconds _: return phase == 0 && Time.time >= co.m_waitUntil - 1e-5f;
                case WaitForEndOfFrame _: return phase == 2;
                case WaitForFixedUpdate _: return phase == 1 && Time.frameCount > co.m_waitFrame;
                case Coroutine c: return phase == 0 && c.m_done;
                case AsyncOperation a: return phase == 0 && a.isDone;
                case CustomYieldInstruction cy: return phase == 0 && !cy.keepWaiting;
                default: return phase == 0 && Time.frameCount > co.m_waitFrame;
            }
        }
        static void RunCoroutines(int phase)
        {
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                bool ready;
                try { ready = Ready(co, phase); }
                catch (Exception e) { Debug.LogException(e); Finish(co); continue; }
                if (ready) Step(co);
            }
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { target = mb, method = method, time = Time.time + Math.Max(0, time), repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_invokes.RemoveAll(e => e.target == (object)mb && (method == null || e.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return s_invokes.Any(e => e.target == (object)mb && (method == null || e.method == method));
        }
        static void RunInvokes()
        {
            foreach (var e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e)) continue;
                if (e.target.m_destroyed) { s_invokes.Remove(e); continue; }
                if (Time.time < e.time - 1e-5f) continue;
                if (e.repeat > 0) e.time += e.repeat; else s_invokes.Remove(e);
                if (!Send(e.target, e.method)) Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
            foreach (var t in s_timers.ToArray())
            {
                if (Time.time < t.Key - 1e-5f) continue;
                s_timers.Remove(t);
                Guard(t.Value);
            }
        }

        // ---------------- the frame ----------------
        internal static void Frame()
        {
            Time.Advance();
            RunStarts();
            // Fixed hooks and FixedUpdate run exactly once per Frame call here. Unity runs the
            // fixed step zero or more times per frame, depending on the elapsed time and the fixed
            // timestep.
            foreach (var h in s_fixedHooks.ToArray()) Guard(h);
            ForEachLive(c => { if (c is MonoBehaviour) Send(c, "FixedUpdate"); });
            RunCoroutines(1);
            ForEachLive(c => { if (c is MonoBehaviour) Send(c, "Update"); else if (c.NeedsEngineUpdate) Guard(c.EngineUpdate); });
            foreach (var h in s_frameHooks.ToArray()) Guard(h);
            RunInvokes();
            RunCoroutines(0);
            ForEachLive(c => { if (c is MonoBehaviour) Send(c, "LateUpdate"); });
            // OnGUI is sent once per frame with no separate event passes. Unity calls OnGUI
            // several times per frame, once per GUI event such as layout and repaint.
            ForEachLive(c => { if (c is MonoBehaviour mb && FindMethod(c.GetType(), "OnGUI", 0) != null) { GUI.s_drawing = mb; mb.m_gui = null; Send(c, "OnGUI"); GUI.s_drawing = null; } });
            RunCoroutines(2);
            foreach (var o in s_pendingDestroy.ToArray()) { s_pendingDestroy.Remove(o); if (o) DestroyNow(o); }
            var work = s_sceneWork; s_sceneWork = null;
            if (work != null) Guard(work);
            Input.EndFrame();
        }
        static void RunStarts()
        {
            for (int guard = 0; guard < 10 && s_pendingStart.Count > 0; guard++)
            {
                foreach (var b in s_pendingStart.ToArray())
                {
                    s_pendingStart.Remove(b);
                    if (b.m_destroyed || b.m_started || !b.isActiveAndEnabled) continue;
                    b.m_started = true;
                    if (b is MonoBehaviour) Send(b, "Start");
                }
            }
        }
        static void ForEachLive(Action<Component> a)
        {
            foreach (var c in s_live.ToArray())
            {
                if (c.m_destroyed) continue;
                if (c is Behaviour b)
                {
                    if (!b.m_started || !b.isActiveAndEnabled) continue;
                }
                else if (!c.gameObject.activeInHierarchy) continue;
                a(c);
            }
        }
        internal static IEnumerable<Component> LiveComponents() { return s_live.Where(c => !c.m_destroyed).ToArray(); }
    }
}
