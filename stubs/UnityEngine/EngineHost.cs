// Stand-in for Unity's player loop (UnityEngine): EngineHost (the host's handle on the loop), lifecycle calls, coroutines, Invoke, Time, Input, KeyCode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host (the start program, the tests) uses to drive the engine.</summary>
    public static class EngineHost
    {
        static string dataFolder = Path.Combine(AppContext.BaseDirectory, "UserData");
        static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Unscaled seconds one Frame() advances (default 1/60).</summary>
        public static float FrameTime { get; set; } = 1f / 60f;
        /// <summary>Folder of the PlayerPrefs file. Setting it reloads PlayerPrefs.</summary>
        public static string DataFolder { get => dataFolder; set { dataFolder = value; PlayerPrefs.Unload(); } }
        /// <summary>Folder Resources.Load reads TextAssets from.</summary>
        public static string ResourcesFolder { get => resourcesFolder; set { resourcesFolder = value; Resources.ClearCache(); } }
        /// <summary>When true, an exception in game code called by the loop is rethrown instead of logged.</summary>
        public static bool ThrowExceptions { get; set; }
        /// <summary>When true (default), Debug output is written to Console.Out.</summary>
        public static bool EchoLog { get; set; } = true;
        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; set; }
        /// <summary>Errors, exceptions and failed asserts logged since the last Reset.</summary>
        public static int ErrorCount { get; private set; }
        public static int WarningCount { get; private set; }

        /// <summary>Raised after a scene load destroyed the old scene's objects and set the active scene.</summary>
        public static event Action<string> SceneLoaded;
        /// <summary>Raised for every Debug message (not cleared by Reset).</summary>
        public static event Action<LogType, string> Logged;

        /// <summary>What Resources.Load(path) returns for non-text assets. A root GameObject registered here leaves the scene
        /// (it becomes a prefab: no callbacks, not found by Find); prefer CreatePrefab, so that Awake never runs on it.</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            if (asset is GameObject go && !Object.IsNull(go) && go.transform.parent == null && !go.isAsset)
            {
                bool wasLive = go.IsLive;
                go.isAsset = true;
                if (wasLive) Engine.Deactivate(go);
            }
            Engine.assets[Resources.Normalize(path)] = asset;
        }

        /// <summary>A new prefab GameObject kept out of the scene (no callbacks, not found by Find), registered under path.</summary>
        public static GameObject CreatePrefab(string path)
        {
            string norm = Resources.Normalize(path);
            var go = new GameObject(norm.Substring(norm.LastIndexOf('/') + 1)) { isAsset = true };
            RegisterAsset(norm, go);
            return go;
        }

        /// <summary>A new GameObject created directly under parent (so a prefab's child never enters the scene).</summary>
        public static GameObject CreateChild(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.AttachRaw(parent.transform);
            return go;
        }

        /// <summary>Names the current scene without loading anything.</summary>
        public static void SetActiveScene(string name) => Engine.activeScene = name ?? "";
        /// <summary>Loads a scene now (destroys the non-persistent objects, sets the active scene, raises SceneLoaded).</summary>
        public static void LoadSceneNow(string name) => Engine.LoadNow(name);

        public static void Frame() => Engine.Frame();
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        public static void RunSeconds(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            RunFrames(Math.Max(0, n));
        }
        /// <summary>Runs frames until condition is true (checked before the first frame and after each); false on timeout (unscaled).</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            double end = Engine.realtime + maxSeconds;
            while (true)
            {
                if (condition()) return true;
                if (Engine.realtime >= end - 1e-6) return false;
                Engine.Frame();
            }
        }

        /// <summary>Held state of a key; GetKeyDown/GetKeyUp see the change on the next frame.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) Engine.held.Add(key); else Engine.held.Remove(key); }
        /// <summary>The key goes down on the next frame and up on the frame after (repeated presses are queued).</summary>
        public static void PressKey(KeyCode key) => Engine.pressQueue.Add(key);

        /// <summary>Names a user layer (8-31), as the project's tag and layer settings do.</summary>
        public static void NameLayer(int layer, string name) => LayerMask.names[layer] = name;

        public static void SetRandomSeed(int seed) => Random.rng = new System.Random(seed);

        /// <summary>Destroys every object without callbacks, clears assets, time, input and the scene; also drops SceneLoaded handlers.</summary>
        public static void Reset()
        {
            Engine.ResetAll();
            FrameTime = 1f / 60f;
            QuitRequested = false;
            ErrorCount = 0;
            WarningCount = 0;
            SceneLoaded = null;
        }

        internal static void RaiseSceneLoaded(string name) => SceneLoaded?.Invoke(name);

        internal static void Log(LogType type, string message)
        {
            string prefix = "";
            if (type == LogType.Warning) { WarningCount++; prefix = "Warning: "; }
            else if (type != LogType.Log) { ErrorCount++; prefix = "Error: "; }
            if (EchoLog) Console.Out.WriteLine(prefix + message);
            Logged?.Invoke(type, message);
        }
    }

    internal sealed class BehaviourInfo
    {
        public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy;
    }

    internal sealed class InvokeEntry
    {
        public MonoBehaviour owner;
        public MethodInfo method;
        public double due;
        public float rate;
        public bool repeat;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<ClipPlayer> clipPlayers = new List<ClipPlayer>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static double time, unscaledTime, realtime, fixedTime, fixedAccumulator;
        internal static float deltaTime, unscaledDeltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        internal static int frameCount, fixedStepCount;
        internal static bool inFixed;
        const double Eps = 1e-5;

        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> prevHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        internal static List<KeyCode> pressQueue = new List<KeyCode>();

        internal static string activeScene = "";
        internal static string pendingScene;
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();

        // ---- the frame ----
        internal static void Frame()
        {
            frameCount++;
            // Each frame advances by a fixed EngineHost.FrameTime, so at the default 1/60 sixty
            // frames move time, unscaledTime and realtime by exactly one second; Unity instead
            // measures the wall-clock time that each frame took.
            unscaledDeltaTime = EngineHost.FrameTime;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            realtime += unscaledDeltaTime;

            InputFrame();
            ProcessSceneLoads();
            foreach (MonoBehaviour mb in LiveBehaviours()) if (!mb.started && Runnable(mb)) StartBehaviour(mb);
            FixedSteps();
            RunPhase(i => i.Update);
            InvokePass();
            CoroutinePass(c => c.wait != WaitKind.EndOfFrame && c.wait != WaitKind.Fixed && Ready(c));
            foreach (ClipPlayer player in clipPlayers.ToArray()) if (!player.Step()) clipPlayers.Remove(player);
            RunPhase(i => i.LateUpdate);
            CoroutinePass(c => c.wait == WaitKind.EndOfFrame && frameCount >= c.resumeFrame);
            ProcessDestroys();
        }

        static void FixedSteps()
        {
            // The whole scaled deltaTime goes into the accumulator with no upper bound, so a long
            // FrameTime runs as many fixed steps as fit (0.5 s at 0.02 gives 25 steps in one
            // frame); Unity limits a frame's time with Time.maximumDeltaTime.
            fixedAccumulator += deltaTime;
            while (fixedDeltaTime > 0f && fixedAccumulator + Eps >= fixedDeltaTime)
            {
                fixedAccumulator -= fixedDeltaTime;
                fixedTime += fixedDeltaTime;
                fixedStepCount++;
                inFixed = true;
                try
                {
                    RunPhase(i => i.FixedUpdate);
                    Physics2D.Simulate(fixedDeltaTime);
                    CoroutinePass(c => c.wait == WaitKind.Fixed && fixedStepCount >= c.resumeFixed);
                }
                finally { inFixed = false; }
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.IsLive) continue;
                foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
            }
            return list;
        }

        static bool Runnable(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go != null && mb.go.IsLive;

        static void StartBehaviour(MonoBehaviour mb)
        {
            mb.started = true;
            if (Call(mb, InfoOf(mb.GetType()).Start) is IEnumerator routine && Runnable(mb)) StartCoroutine(mb, routine, "Start");
        }

        static void RunPhase(Func<BehaviourInfo, MethodInfo> pick)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!Runnable(mb)) continue;
                if (!mb.started) { StartBehaviour(mb); if (!Runnable(mb)) continue; }
                MethodInfo mi = pick(InfoOf(mb.GetType()));
                if (mi != null) Call(mb, mi);
            }
        }

        static void InvokePass()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                // A repeating invoke catches up (at most 100 calls a frame); a rate of 0 calls once a frame.
                for (int n = 0; n < 100 && time + Eps >= e.due && invokes.Contains(e); n++)
                {
                    if (!e.repeat) invokes.Remove(e);
                    else e.due = e.rate > 0f ? e.due + e.rate : time + 1e-3;
                    if (e.owner.go != null && e.owner.go.IsLive) Call(e.owner, e.method);
                }
            }
        }

        static void ProcessDestroys()
        {
            var due = pendingDestroys.FindAll(p => p.due <= time + Eps);
            pendingDestroys.RemoveAll(p => p.due <= time + Eps);
            foreach (var p in due) DestroyNow(p.obj);
        }

        // ---- scenes ----
        internal static void RequestLoad(string name) => pendingScene = name;

        static void ProcessSceneLoads()
        {
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                // In this stub an async load reaches 0.9 progress on the first frame after it is
                // queued, and it completes on the first frame that allows scene activation, with
                // no loading work in between; in Unity, progress grows while the scene really
                // loads.
                if (op.progressRaw < 0.9f) op.progressRaw = 0.9f;
                if (!op.allowSceneActivation) continue;
                asyncLoads.Remove(op);
                op.progressRaw = 1f;
                op.done = true;
                LoadNow(op.sceneName);
            }
        }

        /// <summary>
        /// Changing scenes in this stub only destroys the current root objects whose dontDestroy
        /// flag is clear and renames the active scene; no objects are built from a scene, unlike
        /// Unity, which creates the new scene's contents before sceneLoaded fires.
        /// </summary>
        internal static void LoadNow(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentRaw == null && !go.isAsset && !go.dontDestroy) DestroyNow(go);
            activeScene = name ?? "";
            EngineHost.RaiseSceneLoaded(activeScene);
        }

        // ---- lifecycle ----
        static readonly Dictionary<Type, BehaviourInfo> infos = new Dictionary<Type, BehaviourInfo>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static BehaviourInfo InfoOf(Type t)
        {
            if (infos.TryGetValue(t, out var info)) return info;
            MethodInfo M(string n) => Array.Find(MethodsNamed(t, n), m => m.GetParameters().Length == 0);
            info = new BehaviourInfo
            {
                Awake = M("Awake"), OnEnable = M("OnEnable"), Start = M("Start"), Update = M("Update"),
                FixedUpdate = M("FixedUpdate"), LateUpdate = M("LateUpdate"), OnDisable = M("OnDisable"), OnDestroy = M("OnDestroy")
            };
            return infos[t] = info;
        }

        // Methods of that name with 0 or 1 parameter, any access, most derived first, up to MonoBehaviour.
        internal static MethodInfo[] MethodsNamed(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (Type c = t; c != null && c != typeof(MonoBehaviour) && c != typeof(object); c = c.BaseType)
                foreach (MethodInfo m in c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            return methodCache[(t, name)] = list.ToArray();
        }

        internal static object Call(object target, MethodInfo mi, object[] args = null)
        {
            if (mi == null) return null;
            try { return mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e)
            {
                if (EngineHost.ThrowExceptions) throw;
                Debug.LogException(e);
                return null;
            }
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            BehaviourInfo info = InfoOf(mb.GetType());
            if (!mb.awoken) { mb.awoken = true; Call(mb, info.Awake); }
            if (mb.enabled && !mb.destroyed && mb.go.IsLive) Call(mb, info.OnEnable);
        }

        // go has just become live: Awake (first time) and OnEnable down its active subtree, children first.
        internal static void Activate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.IsLive) Activate(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && go.IsLive) AwakeAndEnable(mb);
                else if (c is Animation anim && anim.enabled && go.IsLive) anim.Activated();
            }
        }

        // go has just stopped being live: OnDisable and stop coroutines down its active subtree.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (mb.awoken && mb.enabled) Call(mb, InfoOf(mb.GetType()).OnDisable);
                    StopAll(mb);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void StopAll(MonoBehaviour mb) { foreach (Coroutine c in mb.coroutines.ToArray()) c.Stop(); }

        static readonly HashSet<Object> destroying = new HashSet<Object>();

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            GameObject owner = obj as GameObject ?? (obj as Component)?.gameObject;
            if (owner != null && !owner.InScene)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (!destroying.Add(obj)) return;
            try
            {
                if (obj is GameObject go)
                {
                    var tree = new List<Transform>();
                    go.transform.CollectTree(tree);
                    if (go.IsLive) Deactivate(go);
                    foreach (Transform t in tree)
                        foreach (Component c in t.gameObject.components.ToArray())
                            if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, InfoOf(mb.GetType()).OnDestroy);
                    go.transform.AttachRaw(null);
                    foreach (Transform t in tree)
                    {
                        t.gameObject.destroyed = true;
                        foreach (Component c in t.gameObject.components)
                        {
                            c.destroyed = true;
                            if (c is MonoBehaviour mb) StopAll(mb);
                        }
                    }
                    objects.RemoveAll(o => o.destroyed);
                }
                else if (obj is Component comp)
                {
                    if (comp is Transform)
                    {
                        Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                        return;
                    }
                    if (comp is MonoBehaviour mb)
                    {
                        BehaviourInfo info = InfoOf(mb.GetType());
                        if (mb.go != null && mb.go.IsLive && mb.awoken && mb.enabled) Call(mb, info.OnDisable);
                        if (mb.awoken) Call(mb, info.OnDestroy);
                        StopAll(mb);
                    }
                    comp.go?.components.Remove(comp);
                    comp.destroyed = true;
                }
                else obj.destroyed = true;
            }
            finally { destroying.Remove(obj); }
        }

        // ---- SendMessage / by-name calls ----
        internal static bool SendMessage(GameObject go, string name, object value, bool hasValue)
        {
            if (!go.IsLive) return false;
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo mi = Pick(mb.GetType(), name, value, hasValue, out object[] args);
                if (mi == null) continue;
                found = true;
                Call(mb, mi, args);
            }
            return found;
        }

        internal static object CallByName(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo mi = Pick(mb.GetType(), name, value, hasValue, out object[] args);
            return mi?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static MethodInfo Pick(Type t, string name, object value, bool hasValue, out object[] args)
        {
            args = null;
            MethodInfo[] cands = MethodsNamed(t, name);
            if (hasValue && value != null)
            {
                foreach (MethodInfo m in cands)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) { args = new[] { value }; return m; }
                }
                foreach (MethodInfo m in cands)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && value is IConvertible && (ps[0].ParameterType.IsPrimitive || ps[0].ParameterType == typeof(string)))
                    {
                        try { args = new[] { Convert.ChangeType(value, ps[0].ParameterType) }; return m; } catch (Exception) { }
                    }
                }
            }
            foreach (MethodInfo m in cands) if (m.GetParameters().Length == 0) return m;
            if (value == null)
                foreach (MethodInfo m in cands)
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
                    return m;
                }
            return null;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
        {
            MethodInfo mi = Array.Find(MethodsNamed(mb.GetType(), name), m => m.GetParameters().Length == 0);
            if (mi == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = mb, method = mi, due = time + delay, rate = rate, repeat = rate >= 0f });
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
            if (mb.go == null || !mb.go.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, root = routine, methodName = methodName };
            co.stack.Push(routine);
            mb.coroutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    co.Stop();
                    if (EngineHost.ThrowExceptions) throw;
                    Debug.LogException(e);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitOn = y;
                switch (y)
                {
                    case WaitForSeconds w: co.wait = WaitKind.Seconds; co.resumeTime = time + w.seconds; co.resumeFrame = frameCount + 1; break;
                    case WaitForEndOfFrame _: co.wait = WaitKind.EndOfFrame; co.resumeFrame = frameCount; break;
                    case WaitForFixedUpdate _: co.wait = WaitKind.Fixed; co.resumeFixed = fixedStepCount + 1; break;
                    case Coroutine _: co.wait = WaitKind.Coroutine; break;
                    case AsyncOperation _: co.wait = WaitKind.Async; break;
                    default: co.wait = WaitKind.Frame; co.resumeFrame = frameCount + 1; break;
                }
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitKind.Frame: return frameCount >= c.resumeFrame;
                case WaitKind.Seconds: return frameCount >= c.resumeFrame && time + Eps >= c.resumeTime;
                case WaitKind.Coroutine: return ((Coroutine)c.waitOn).done;
                case WaitKind.Async: return ((AsyncOperation)c.waitOn).isDone;
                default: return false;
            }
        }

        static void CoroutinePass(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                MonoBehaviour o = c.owner;
                if (o.destroyed || o.go == null || !o.go.IsLive) { c.Stop(); continue; }
                if (ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- input ----
        static void InputFrame()
        {
            foreach (KeyCode k in releaseNext) held.Remove(k);
            releaseNext.Clear();
            var waiting = new List<KeyCode>();
            foreach (KeyCode k in pressQueue)
            {
                if (prevHeld.Contains(k) || held.Contains(k)) waiting.Add(k);
                else { held.Add(k); releaseNext.Add(k); }
            }
            pressQueue = waiting;
            down.Clear();
            up.Clear();
            foreach (KeyCode k in held) if (!prevHeld.Contains(k)) down.Add(k);
            foreach (KeyCode k in prevHeld) if (!held.Contains(k)) up.Add(k);
            prevHeld = new HashSet<KeyCode>(held);
        }

        internal static void ResetAll()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            clipPlayers.Clear();
            assets.Clear();
            Resources.ClearCache();
            time = unscaledTime = realtime = fixedTime = fixedAccumulator = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = fixedStepCount = 0;
            inFixed = false;
            held.Clear(); down.Clear(); up.Clear(); prevHeld.Clear(); releaseNext.Clear(); pressQueue.Clear();
            activeScene = "";
            pendingScene = null;
            asyncLoads.Clear();
            Screen.ResetDefaults();
            Cursor.visible = true;
            RenderSettings.ambientLight = RenderSettings.DefaultAmbient;
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            Physics2D.Reset();
            InControl.InputManager.Reset();
        }
    }

    internal enum WaitKind { Frame, Seconds, EndOfFrame, Fixed, Coroutine, Async }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal WaitKind wait;
        internal int resumeFrame, resumeFixed;
        internal double resumeTime;
        internal object waitOn;

        internal Coroutine() { }
        internal void Stop() { done = true; owner?.coroutines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public static class Time
    {
        public static float time => (float)(Engine.inFixed ? Engine.fixedTime : Engine.time);
        public static float deltaTime => Engine.inFixed ? Engine.fixedDeltaTime : Engine.deltaTime;
        public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
        public static float fixedDeltaTime { get => Engine.fixedDeltaTime; set => Engine.fixedDeltaTime = Math.Max(0.0001f, value); }
        /// <summary>
        /// realtimeSinceStartup counts only the FrameTime steps taken by Frame(), so it stands
        /// still between frames; Unity's value reads the wall clock.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.realtime;
        public static int frameCount => Engine.frameCount;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = Math.Max(0f, value); }
    }

    public static class Input
    {
        /// <summary>
        /// Key state comes only from EngineHost.SetKey and PressKey, turned into held, down and up
        /// sets by InputFrame at the start of each frame; in Unity it comes from the real keyboard,
        /// mouse and joysticks.
        /// </summary>
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);
        public static bool anyKeyDown => Engine.down.Count > 0;
    }

    /// <summary>
    /// The enum has fewer members than Unity's KeyCode (for example, it stops at JoystickButton9
    /// and has no per-joystick buttons), but the values it does give match Unity's.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    }
}
