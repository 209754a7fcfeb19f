// The engine's player loop, as the stand-in runs it headless: the live objects, Awake/OnEnable/
// Start/Update/LateUpdate/FixedUpdate, coroutines, Invoke, SendMessage, Destroy at the end of the
// frame and scene loads through the scene builder that the host (the start) registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds a scene's objects by name; set by the host.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>The scene names in build order.</summary>
        public static string[] BuildScenes = new string[0];
        /// <summary>Where Debug lines go.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Every exception a script threw into the engine, as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public const float FrameStep = 1f / 60f;
        internal static readonly List<string> userLayers = new List<string>();

        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static string pendingScene;
        static AsyncOperation pendingOp;
        static int suspended;
        public static string ActiveSceneName { get; private set; } = "";
        public static int Frame { get; private set; }
        public static bool QuitRequested { get; internal set; }

        class InvokeEntry { public MonoBehaviour target; public string method; public float due; public float repeat; }

        internal static void Register(GameObject go) { if (!go.isAsset) live.Add(go); }
        public static IEnumerable<GameObject> LiveObjects() => live.Where(g => !g.destroyed).ToList();

        /// <summary>Runs make with Awake/OnEnable held back, then wakes what it built.</summary>
        public static T Build<T>(Func<T> make)
        {
            int before = live.Count;
            suspended++;
            T result;
            try { result = make(); }
            finally { suspended--; }
            if (suspended == 0)
            {
                List<GameObject> created = live.Skip(before).ToList();
                foreach (GameObject go in created.Where(g => g.transform.parent == null || !created.Contains(g.transform.parent.gameObject)))
                    if (go.activeInHierarchy) Activate(go);
            }
            return result;
        }

        /// <summary>Takes an object and its children out of the scene: a prefab or asset.</summary>
        public static GameObject AsAsset(GameObject go) { SetAsset(go, true); return go; }
        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            if (asset) live.Remove(go); else if (!live.Contains(go)) live.Add(go);
            foreach (Transform c in go.transform.children) SetAsset(c.gameObject, asset);
        }

        // ---------- lifecycle ----------
        internal static void Activate(GameObject go)
        {
            if (suspended > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
            {
                if (!(c is Behaviour b) || c.destroyed || !go.activeInHierarchy) continue;
                if (!c.awoken) { c.awoken = true; SendLifecycle(c, "Awake"); }
                if (b.enabled && !c.enableCalled && !c.destroyed && go.activeInHierarchy)
                {
                    c.enableCalled = true;
                    if (c is Animator a) a.OnEnableInternal();
                    SendLifecycle(c, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go, bool stopCoroutines)
        {
            foreach (Component c in go.components.ToList()) DisableComponent(c);
            if (stopCoroutines) coroutines.RemoveAll(c => c.owner.go == go);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.m_Active) Deactivate(child.gameObject, stopCoroutines);
        }

        internal static void DisableComponent(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            SendLifecycle(c, "OnDisable");
        }

        /// <summary>Calls a message method (Awake, Start, OnEnable ...) if the object has one.</summary>
        public static object SendLifecycle(object target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message, args.Length == 1 ? args[0] : null, args.Length);
            if (m == null) return null;
            object result = Call(target, m, m.GetParameters().Length == 0 ? null : args);
            // Any message that returns an IEnumerator is started as a coroutine here, whereas
            // Unity logs a script error for messages such as Update or Awake written as coroutines
            // and lets only some of them, such as Start, be coroutines.
            if (result is IEnumerator routine && target is MonoBehaviour mb && mb.go.activeInHierarchy)
                return StartCoroutine(mb, routine);
            return result;
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Out.WriteLine($"Exception: {e.GetType().Name}: {e.Message}\n{e.StackTrace}");
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        internal static MethodInfo FindMethod(Type type, string name, object arg, int argCount = -1)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] all))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                methodCache[(type, name)] = all = list.ToArray();
            }
            if (argCount == 0) return all.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (arg != null)
            {
                MethodInfo typed = all.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
                if (typed != null) return typed;
            }
            return all.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? (arg == null ? all.FirstOrDefault(m => m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsValueType) : null);
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), name, value);
                if (m == null) continue;
                found = true;
                object r = Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                if (r is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
            }
            return found;
        }

        // ---------- coroutines and invokes ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = Frame;
            c.waitingOn = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more || c.done) { c.done = true; coroutines.Remove(c); return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.waitingOn = Time.time + w.seconds;
            else if (y is IEnumerator nested && !(y is CustomYieldInstruction)) c.waitingOn = StartCoroutine(c.owner, nested);
            else c.waitingOn = y;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waitingOn;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.lastFrame == Frame) return false;
            switch (w)
            {
                case float until: return Time.time >= until;
                case Coroutine inner: return inner.done;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && coroutines.Contains(c) && !c.owner.destroyed && Ready(c, endOfFrame)) Advance(c);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            if (FindMethod(target.GetType(), method, null, 0) == null)
            {
                Debug.LogError($"Trying to Invoke method: {target.GetType().Name}.{method} couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour target, string method) =>
            invokes.Any(i => i.target == (object)target && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.Where(i => Time.time >= i.due).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                SendLifecycle(i.target, i.method);
            }
        }

        // ---------- destruction ----------
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj.destroyQueued) return;
            obj.destroyQueued = t <= 0;
            destroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go, true);
                DestroyTree(go);
                go.transform.m_Parent?.children.Remove(go.transform);
            }
            else if (obj is Transform)
                DestroyNow(((Transform)obj).gameObject);
            else if (obj is Component c)
            {
                DisableComponent(c);
                if (c.awoken) SendLifecycle(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                ForgetComponent(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c.awoken) SendLifecycle(c, "OnDestroy");
                c.destroyed = true;
                ForgetComponent(c);
            }
            go.destroyed = true;
            live.Remove(go);
        }

        static void ForgetComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                coroutines.RemoveAll(r => r.owner == (object)mb);
                invokes.RemoveAll(i => i.target == (object)mb);
            }
        }

        static void RunDestroyQueue()
        {
            foreach (var entry in destroyQueue.Where(e => Time.time >= e.at).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        // ---------- scenes ----------
        internal static AsyncOperation RequestScene(string name)
        {
            if (!BuildScenes.Contains(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return new AsyncOperation();
            }
            pendingScene = name;
            return pendingOp = new AsyncOperation();
        }

        /// <summary>Unloads every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadSceneNow(string name)
        {
            pendingScene = null;
            List<GameObject> roots = live.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList();
            // Every OnDisable runs while the whole scene is still there; then it is destroyed.
            foreach (GameObject go in roots) if (go.activeInHierarchy) Deactivate(go, true);
            foreach (GameObject go in roots) DestroyNow(go);
            destroyQueue.RemoveAll(e => e.obj.destroyed);
            ActiveSceneName = name;
            Time.levelLoadTime = Time.time;
            Out.WriteLine($"[scene] {name}");
            Build(() => { SceneBuilder?.Invoke(name); return 0; });
            AsyncOperation op = pendingOp;
            pendingOp = null;
            op?.Complete();
        }

        // ---------- the frame ----------
        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step()
        {
            if (pendingScene != null) LoadSceneNow(pendingScene);
            Frame++;
            Time.Advance();
            // FixedUpdate reaches every awoken, enabled script before the Start pass below, so a
            // new script can get FixedUpdate before its Start, whereas Unity calls Start before a
            // script's first FixedUpdate.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.BeginFixed();
                ForEachBehaviour(b => SendLifecycle(b, "FixedUpdate"));
                Time.EndFixed();
            }
            ForEachBehaviour(b =>
            {
                if (!b.started) { b.started = true; SendLifecycle(b, "Start"); }
            });
            ForEachBehaviour(b => { if (b.started) SendLifecycle(b, "Update"); });
            RunInvokes();
            RunCoroutines(false);
            foreach (Animator a in LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Animator>()).ToList())
                if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
            ForEachBehaviour(b => { if (b.started) SendLifecycle(b, "LateUpdate"); });
            RunCoroutines(true);
            RunDestroyQueue();
        }

        public static void Step(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Step(); }

        static void ForEachBehaviour(Action<MonoBehaviour> act)
        {
            foreach (GameObject go in live.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour b && !b.destroyed && b.enabled && b.awoken && go.activeInHierarchy) act(b);
            }
        }

        /// <summary>Forgets every object and the engine's clocks: a fresh launch of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in live.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            live.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pendingScene = null; pendingOp = null; ActiveSceneName = ""; Frame = 0; QuitRequested = false;
            Exceptions.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            Resources.Clear();
        }
    }
}
