// Stand-in for the Unity engine's player loop (not a Unity API): the host registers scenes, sets
// the script execution order and steps frames; this class makes the lifecycle calls, runs
// coroutines and Invoke, steps the 2D physics and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<Type, int> order = new Dictionary<Type, int>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int nextSeq;
        static bool building;
        static float fixedTime;
        static string pendingScene;
        static int pendingFrames;
        static AsyncOperation pendingOperation;
        /// <summary>Exceptions thrown by scripts; Unity logs them and goes on, so does this loop.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static string loadedScene { get; private set; }
        public static bool quitRequested { get; internal set; }

        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        public static void AddScene(string name, Action build) { scenes[name] = build; sceneOrder.Add(name); }
        public static void SetExecutionOrder(Type type, int value) { order[type] = value; }
        static int Order(MonoBehaviour mb) { return order.TryGetValue(mb.GetType(), out int o) ? o : 0; }

        /// <summary>Marks an object as a prefab: an asset outside the scene, with no lifecycle.</summary>
        public static GameObject Prefab(GameObject go) { go.asset = true; return go; }

        /// <summary>Clears every object, time and pending work, as a fresh start of the player.</summary>
        public static void Reset()
        {
            // The destroyed flags are set directly, so nothing that was alive gets OnDisable or
            // OnDestroy.
            foreach (var g in objects.ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); later.Clear();
            scenes.Clear(); sceneOrder.Clear(); order.Clear(); errors.Clear();
            pendingScene = null; loadedScene = null; quitRequested = false; fixedTime = 0;
            Time.time = Time.realtimeSinceStartup = Time.levelLoadTime = 0; Time.frameCount = 0; Time.timeScale = 1;
            Input.Clear();
            Physics2D.bodies.Clear();
        }

        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) g.DestroyNow();
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            loadedScene = name;
            Time.levelLoadTime = Time.time;
            bool first = Time.frameCount == 0 && sceneOrder.IndexOf(name) == 0;
            Activate(objects.Where(g => g.transform.parent == null).ToList());
            if (!first)
                foreach (var mb in Live()) Call(mb, "OnLevelWasLoaded", sceneOrder.IndexOf(name));
        }
        internal static AsyncOperation LoadSceneAsync(string name)
        {
            pendingScene = name;
            pendingFrames = 0;
            return pendingOperation = new AsyncOperation();
        }

        internal static void Activate(GameObject go) { Activate(new[] { go }); }
        /// <summary>Awake on first activation, then OnEnable / OnDisable as each script's live state changes.</summary>
        internal static void Activate(IEnumerable<GameObject> roots)
        {
            if (building) return;
            var list = roots.SelectMany(r => r.transform.Subtree()).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .OrderBy(Order).ThenBy(m => m.seq).ToList();
            foreach (var mb in list)
            {
                if (mb.destroyed) continue;
                bool active = mb.gameObject.activeInHierarchy && !mb.gameObject.IsAsset;
                if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                bool live = !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.gameObject.IsAsset && mb.enabled;
                if (live == mb.live) continue;
                mb.live = live;
                if (live) Call(mb, "OnEnable");
                else
                {
                    Call(mb, "OnDisable");
                    if (!mb.gameObject.activeInHierarchy) StopRoutines(mb, r => true);
                }
            }
        }

        internal static void Destroyed(MonoBehaviour mb)
        {
            if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            if (mb.awoken) Call(mb, "OnDestroy");
            StopRoutines(mb, r => true);
            invokes.RemoveAll(i => i.owner == mb);
            behaviours.Remove(mb);
        }

        static List<MonoBehaviour> Live()
        {
            return behaviours.Where(b => b.live && !b.destroyed).OrderBy(Order).ThenBy(m => m.seq).ToList();
        }

        internal static MethodInfo Method(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type b = t; b != null && m == null; b = b.BaseType)
                    m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a script's message by name, as the engine does; IEnumerator results run as coroutines.</summary>
        public static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return null;
            int n = m.GetParameters().Length;
            try
            {
                object r = m.Invoke(mb, n == 0 ? null : args.Take(n).ToArray());
                if (r is IEnumerator it) StartRoutine(mb, it, name);
                return r;
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return null;
        }
        public static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        /// <summary>One frame of dt seconds: FixedUpdate and physics, Start, Update, coroutines, Invoke, LateUpdate, end of frame.</summary>
        public static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.realtimeSinceStartup += dt;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            // Unlike Unity's maximumDeltaTime, nothing caps the frame, so a long dt runs every
            // owed step: dt 1 with a fixed step of 0.02 gives 50 FixedUpdate calls. These steps
            // also run before RunStarts, so a script that has just become live can get FixedUpdate
            // before Start, which Unity never does.
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (var mb in Live()) Call(mb, "FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            RunStarts();
            foreach (var mb in Live()) if (mb.live) Call(mb, "Update");
            RunRoutines(false);
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method);
            }
            foreach (var mb in Live()) if (mb.live) Call(mb, "LateUpdate");
            RunRoutines(true);
            // Deferred actions, Destroy among them, run after the end-of-frame coroutines, so
            // those coroutines still see objects destroyed this frame. In Unity, destruction comes
            // first, before rendering.
            foreach (var l in later.Where(l => l.Key <= Time.time).ToList()) { later.Remove(l); l.Value(); }
            Input.EndFrame();
            // A requested scene stands at 0.9 for a shown frame, then activates.
            if (pendingScene != null && ++pendingFrames == 1) pendingOperation.progress = 0.9f;
            else if (pendingScene != null && pendingFrames > 2)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
                pendingOperation.isDone = true;
                pendingOperation.progress = 1f;
            }
        }

        internal static void RunStarts()
        {
            foreach (var mb in Live().Where(b => !b.started))
            {
                if (!mb.live || mb.started) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        public static void Pause(bool paused) { foreach (var mb in Live()) Call(mb, "OnApplicationPause", paused); }
        public static void Quit() { foreach (var mb in Live()) Call(mb, "OnApplicationQuit"); PlayerPrefs.Save(); }

        internal static void Later(float t, Action a) { later.Add(new KeyValuePair<float, Action>(Time.time + t, a)); }
        internal static void Schedule(MonoBehaviour mb, string method, float t)
        {
            invokes.Add(new Invocation { owner = mb, method = method, at = Time.time + t });
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator it, string method)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var r = new Coroutine { owner = mb, iterator = it, method = method };
            Advance(r);
            if (!r.done) routines.Add(r);
            return r;
        }
        internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var r in routines.Where(r => r.owner == mb && which(r)).ToList()) { r.done = true; routines.Remove(r); }
        }

        static bool Ready(Coroutine r, bool endOfFrame)
        {
            object w = r.waitFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w == null) return Time.frameCount > r.yieldFrame;
            if (w is WaitForSeconds) return Time.time >= r.resumeAt;
            if (w is Coroutine c) return c.done;
            if (w is AsyncOperation op) return op.isDone;
            // Wait blocks and the coroutine resumes in the same pass, while Unity's WWW lets
            // frames go by until the download ends.
            if (w is WWW www) { www.Wait(); return true; }
            return Time.frameCount > r.yieldFrame;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (r.done || !Ready(r, endOfFrame)) continue;
                Advance(r);
                if (r.done) routines.Remove(r);
            }
        }

        static void Advance(Coroutine r)
        {
            bool more;
            try { more = r.iterator.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || r.done) { r.done = true; return; }
            object w = r.iterator.Current;
            if (w is IEnumerator nested) w = StartRoutine(r.owner, nested, null) ?? (object)new Coroutine { done = true };
            r.waitFor = w;
            r.yieldFrame = Time.frameCount;
            if (w is WaitForSeconds ws) r.resumeAt = Time.time + ws.seconds;
        }
    }
}
