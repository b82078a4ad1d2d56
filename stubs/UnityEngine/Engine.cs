// Stand-in for the Unity engine: the frame loop, life cycle, coroutines and Time, plus the host calls
// (namespace StandIn) that the console host uses in Unity's place. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEngine
{
    public static class Time
    {
        internal static float scaledTime, unscaled, fixedT;
        internal static bool inFixed;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
        public static float unscaledDeltaTime => StandIn.Engine.FrameSeconds;
        public static float deltaTime => inFixed ? fixedDeltaTime : StandIn.Engine.FrameSeconds * timeScale;
        public static float time => inFixed ? fixedT : scaledTime;
        public static float realtimeSinceStartup => unscaled;
    }
}

namespace StandIn
{
    /// <summary>The stand-in engine's state and frame loop.</summary>
    public static class Engine
    {
        public const float FrameSeconds = 1f / 60f;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> pendingAwake = new List<Component>();
        private static readonly HashSet<Component> awoken = new HashSet<Component>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int loading;
        private static float fixedAccumulator;
        internal static string pendingScene;

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Unregister(Transform t)
        {
            objects.Remove(t.gameObject);
            // An asset is never woken.
            pendingAwake.RemoveAll(c => c.gameObject == t.gameObject);
            foreach (var c in t.children) Unregister(c);
        }
        internal static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed).ToList();

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var go in AllObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (var c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        internal static GameObject FindByName(string name)
        {
            if (name.Contains('/'))
            {
                var path = name.TrimStart('/');
                var first = path.Split('/')[0];
                foreach (var root in AllObjects().Where(g => g.transform.parent == null && g.name == first && g.activeInHierarchy))
                {
                    var t = path == first ? root.transform : root.transform.Find(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        // ---- life cycle ----

        internal static void BeginDefer() => loading++;
        internal static void EndDefer(List<Component> created)
        {
            loading--;
            if (loading > 0) { pendingAwake.AddRange(created); return; }
            foreach (var c in created) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void ComponentAdded(Component c)
        {
            if (loading > 0) { pendingAwake.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (awoken.Add(c))
            {
                if (c is MonoBehaviour mb0) Call(mb0, "Awake", null);
                if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            }
            if (c is MonoBehaviour mb && mb.enabledValue)
            {
                Call(mb, "OnEnable", null);
                if (!started.Contains(mb) && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
            if (c is Behaviour b) b.OnEnabledChangedInternal(true);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive, bool reparented = false)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            var all = new List<GameObject>();
            Subtree(go.transform, all, now ? (Func<GameObject, bool>)(g => g.activeSelf) : g => g.activeSelf);
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                {
                    if (loading > 0 && pendingAwake.Contains(c)) continue;
                    if (now) Wake(c);
                    else if (awoken.Contains(c))
                    {
                        if (c is MonoBehaviour mb)
                        {
                            if (mb.enabledValue) Call(mb, "OnDisable", null);
                            foreach (var co in mb.coroutines) co.stopped = true;
                        }
                        if (c is Behaviour b) b.OnEnabledChangedInternal(false);
                    }
                }
        }

        private static void Subtree(Transform t, List<GameObject> list, Func<GameObject, bool> descend)
        {
            list.Add(t.gameObject);
            foreach (var c in t.children) if (descend(c.gameObject)) Subtree(c, list, descend);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy || !awoken.Contains(b)) { b.OnEnabledChangedInternal(b.enabledValue && b.gameObject.activeInHierarchy); return; }
            if (b.enabledValue) Wake(b);
            else
            {
                if (b is MonoBehaviour mb) Call(mb, "OnDisable", null);
                b.OnEnabledChangedInternal(false);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null) return;
            destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToArray().Reverse()) DestroyComponent(c, active);
                go.transform.parentValue?.children.Remove(go.transform);
                go.transform.parentValue = null;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb && awoken.Contains(c))
            {
                if (active && mb.enabledValue) Call(mb, "OnDisable", null);
                foreach (var co in mb.coroutines) co.stopped = true;
                Call(mb, "OnDestroy", null);
            }
            if (c is Behaviour b) b.OnEnabledChangedInternal(false);
            c.destroyed = true;
            awoken.Remove(c);
            pendingStart.Remove(c as MonoBehaviour);
            started.Remove(c as MonoBehaviour);
        }

        // ---- messages ----

        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message method by name, as Unity does, and starts it as a coroutine when it returns one.</summary>
        public static object Call(object target, string name, object arg)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            if (result is IEnumerator e2 && target is MonoBehaviour mb && (name == "Start" || name.StartsWith("On")))
            {
                StartCoroutine(mb, e2);
                return null;
            }
            return result;
        }

        internal static bool Message(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return false;
            if (m.GetParameters().Length == 1 && arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) return false;
            Call(mb, name, arg);
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            mb.coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= co.waitUntil - 1e-4f;
                case Coroutine other: return other.done || other.stopped;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        private static void Advance(Coroutine co)
        {
            co.waiting = null;
            co.lastStep = Time.frameCount;
            while (!co.stopped)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.stopped = true;
                    break;
                }
                if (co.stopped) break;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; break; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is Coroutine)) { co.stack.Push(nested); continue; }
                co.waiting = y ?? Frame;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                if (y is Coroutine c2 && (c2.done || c2.stopped)) { co.waiting = null; continue; }
                break;
            }
            if (co.done || co.stopped) co.owner.coroutines.Remove(co);
        }

        private static readonly object Frame = new object();

        private static void RunCoroutines(Func<object, bool> phase)
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb)
                        foreach (var co in mb.coroutines.ToArray())
                        {
                            if (co.stopped) { mb.coroutines.Remove(co); continue; }
                            if (co.waiting == Frame && co.lastStep == Time.frameCount) continue;
                            if (phase(co.waiting) && Ready(co)) Advance(co);
                        }
        }

        // ---- frame loop ----

        private static void EachBehaviour(string message)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledValue && !mb.destroyed && started.Contains(mb) && go.activeInHierarchy)
                        Call(mb, message, null);
            }
        }

        private static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var mb in list)
                {
                    if (mb.destroyed || !mb.isActiveAndEnabled || !started.Add(mb)) continue;
                    Call(mb, "Start", null);
                }
            }
        }

        /// <summary>Runs one frame of 1/60 s in Unity's order.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.unscaled += FrameSeconds;
            Time.scaledTime += FrameSeconds * Time.timeScale;
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += FrameSeconds * Time.timeScale;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedT += Time.fixedDeltaTime;
                Time.inFixed = true;
                EachBehaviour("FixedUpdate");
                PhysicsWorld.Step(Time.fixedDeltaTime);
                Time.inFixed = false;
                RunCoroutines(w => w is WaitForFixedUpdate);
            }
            Host.DeliverPointerEvents();
            EachBehaviour("Update");
            RunCoroutines(w => !(w is WaitForFixedUpdate));
            TweenRunner.Update(Time.deltaTime, Time.unscaledDeltaTime);
            EachBehaviour("LateUpdate");
            EndOfFrame();
        }

        private static readonly List<(Func<bool> when, Action what)> waiting = new List<(Func<bool>, Action)>();
        internal static void RunWhen(Func<bool> when, Action what) => waiting.Add((when, what));

        private static void EndOfFrame()
        {
            foreach (var w in waiting.ToList())
                if (w.when()) { waiting.Remove(w); w.what(); }
            foreach (var d in destroyQueue.ToList()) { destroyQueue.Remove(d); DestroyNow(d); }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Destroys what is not kept across loads and asks the host to build the named scene.</summary>
        internal static void LoadScene(string name)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToList()) DestroyNow(go);
            UnityEngine.SceneManagement.SceneManager.active = new UnityEngine.SceneManagement.Scene(name);
            loading++;
            try { Host.SceneBuilder?.Invoke(name); }
            finally { loading--; }
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
            UnityEngine.SceneManagement.SceneManager.RaiseLoaded();
        }

        /// <summary>Forgets every object, tween and saved value in memory (between tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear(); pendingAwake.Clear(); awoken.Clear(); pendingStart.Clear(); started.Clear(); destroyQueue.Clear();
            pendingScene = null;
            fixedAccumulator = 0f;
            waiting.Clear();
            TweenRunner.Reset();
            PhysicsWorld.Reset();
            PlayerPrefs.Reload();
            Time.timeScale = 1f;
        }
    }
}
