// The stand-in's own player loop (not a Unity API): it plays the engine's part, one frame at a
// time, so that the scripts run here as in the game. Examples and tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static Action pendingLoad;
        static float fixedAccum;
        internal static bool InFrame;

        /// <summary>While true (a scene being built), Awake and OnEnable wait until the scene is complete.</summary>
        public static bool Building { get; private set; }
        /// <summary>Every exception that a script's message threw, logged as Unity would.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Every message logged through Debug, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>The time one frame takes, before Time.timeScale.</summary>
        public static float FrameStep = 0.02f;

        /// <summary>Forgets all objects, scenes, input and time, and reloads PlayerPrefs from its file:
        /// as a fresh start of the program.</summary>
        public static void Reset(string prefsPath = null)
        {
            foreach (var go in Objects.ToArray()) go.destroyed = true;
            Objects.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            scenes.Clear(); loads.Clear(); pendingLoad = null; fixedAccum = 0; Building = false; InFrame = false;
            Errors.Clear(); Log.Clear();
            Time.ResetClock();
            Input.ResetAll();
            SceneManager.active = new Scene(-1, "");
            Application.Reset();
            Screen.Reset();
            QualitySettings.Reset();
            RenderSettings.Reset();
            GUI.ResetAll();
            Networking.NetworkManager.ResetAll();
            PlayerPrefs.Open(prefsPath ?? PlayerPrefs.FilePath);
        }

        /// <summary>Registers a scene, built as code, under a build index and a name.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>Builds objects as a scene holds them: their fields are set before Awake runs.</summary>
        public static void Build(Action build)
        {
            bool outer = !Building;
            int from = Objects.Count;
            Building = true;
            try { build(); }
            finally { if (outer) Building = false; }
            if (!outer) return;
            var built = Objects.Skip(from).ToArray();
            var set = new HashSet<GameObject>(built);
            // Activate goes down into the children: each built tree is activated once, from its top.
            foreach (var go in built)
                if (go && go.activeInHierarchy && (go.transform.parent == null || !set.Contains(go.transform.parent.gameObject))) Activate(go, false);
        }

        /// <summary>Plays frames.</summary>
        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
        /// <summary>Plays frames until the scaled (or, with timeScale 0, real) time has passed.</summary>
        public static void Seconds(float seconds) { int n = (int)Math.Ceiling(seconds / FrameStep); Frames(n); }
        /// <summary>Plays frames until the condition holds, at most maxFrames; returns whether it held.</summary>
        public static bool Until(Func<bool> condition, int maxFrames = 5000)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Frame(); }
            return condition();
        }

        public static void Frame()
        {
            InFrame = true;
            // Time moves on by the fixed FrameStep each frame, not by the measured time between
            // frames that Unity uses, so the same sequence of host calls plays out the same way on
            // every run.
            Time.BeginFrame(FrameStep);
            foreach (var b in Live<MonoBehaviour>()) if (!started.Contains(b) && b.isActiveAndEnabled) { started.Add(b); Call(b, "Start"); }
            fixedAccum += FrameStep * Time.timeScale;
            while (fixedAccum >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (var b in Live<MonoBehaviour>()) if (b.isActiveAndEnabled && started.Contains(b)) Call(b, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                RunCoroutines(fixedStep: true);
                Time.inFixed = false;
            }
            foreach (var b in Live<MonoBehaviour>()) if (b.isActiveAndEnabled && started.Contains(b)) Call(b, "Update");
            foreach (var b in Live<Behaviour>()) if (b.isActiveAndEnabled && b.GetType().Assembly == typeof(Object).Assembly) Call(b, "EngineUpdate");
            AdvanceLoads();
            RunCoroutines(fixedStep: false);
            RunInvokes();
            // Every active Animator here gets one OnAnimatorIK call per frame, with layer index 0,
            // sent to every enabled MonoBehaviour on its object whatever its controller holds.
            // Unity calls it only for controller layers whose IK Pass is switched on, once for
            // each such layer.
            foreach (var a in Live<Animator>())
                if (a.isActiveAndEnabled)
                    foreach (var b in a.gameObject.GetComponents<MonoBehaviour>()) if (b.isActiveAndEnabled) Call(b, "OnAnimatorIK", 0);
            foreach (var b in Live<MonoBehaviour>()) if (b.isActiveAndEnabled && started.Contains(b)) Call(b, "LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once per frame here. Unity calls it once per GUI event, which means at
            // least a layout pass and a repaint pass every frame, and more when input arrives.
            foreach (var b in Live<MonoBehaviour>()) if (b.isActiveAndEnabled && started.Contains(b)) Call(b, "OnGUI");
            GUI.EndFrame();
            Input.EndFrame();
            foreach (var d in pendingDestroy.Where(d => d.due <= Time.time).ToArray()) { pendingDestroy.Remove(d); if (d.obj) DestroyNow(d.obj); }
            InFrame = false;
            if (pendingLoad != null) { var load = pendingLoad; pendingLoad = null; load(); }
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (var go in Objects.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) if (c is T t && !c.destroyed) yield return t;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Sends a message by name (private methods too); an exception is logged and the frame goes on.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            var m = Find(c.GetType(), name);
            if (m == null) return;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                object r = m.Invoke(c, args);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b && !b.destroyed) Call(b, name, arg);
        }

        internal static void Register(GameObject go, bool tree = false)
        {
            void Add(GameObject g) { if (!Objects.Contains(g)) Objects.Add(g); foreach (var ch in g.transform.children) Add(ch.gameObject); }
            Add(go);
            if (tree && !Building && go.activeInHierarchy) Activate(go, false);
        }

        static void Activate(GameObject go, bool onlyEnable)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (!awoken.Contains(c)) { awoken.Add(c); Call(c, "Awake"); }
                if (c is Behaviour b && b.enabledFlag && go.activeInHierarchy) Call(c, "OnEnable");
            }
            foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeSelfFlag) Activate(ch.gameObject, onlyEnable);
        }

        internal static void ComponentAdded(Component c)
        {
            if (Building || !c.gameObject.activeInHierarchy || !Objects.Contains(c.gameObject)) return;
            awoken.Add(c); Call(c, "Awake");
            if (c is Behaviour b && b.enabledFlag && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (Building || !Objects.Contains(go)) return;
            if (active) { Activate(go, false); return; }
            foreach (var c in go.GetComponentsInChildren<Behaviour>(true))
                if (c.enabledFlag && awoken.Contains(c)) { Call(c, "OnDisable"); if (c is MonoBehaviour mb) StopCoroutines(mb, x => true); }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (Building || !Objects.Contains(b.gameObject)) return;
            if (value && !awoken.Contains(b)) { awoken.Add(b); Call(b, "Awake"); }
            Call(b, value ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c, go.activeInHierarchy);
                go.transform.parentT?.children.Remove(go.transform);
                go.destroyed = true;
                Objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (active && c is Behaviour b && b.enabledFlag && awoken.Contains(c)) Call(c, "OnDisable");
            if (awoken.Contains(c)) Call(c, "OnDestroy");
            c.destroyed = true;
            awoken.Remove(c); started.Remove(c);
            coroutines.RemoveAll(x => x.owner == c);
            invokes.RemoveAll(x => x.owner == c);
        }

        // Coroutines: run to their first yield at once, then resumed after Update each frame.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToArray()) { c.done = true; coroutines.Remove(c); }
        }

        static bool Ready(Coroutine co, bool fixedStep)
        {
            switch (co.waiting)
            {
                case null: return !fixedStep;
                case WaitForFixedUpdate _: return fixedStep;
                case WaitForSeconds w: return !fixedStep && Time.time >= co.waitUntil;
                case WaitForSecondsRealtime w: return !fixedStep && Time.realtimeSinceStartup >= co.waitUntil;
                case AsyncOperation op: return !fixedStep && op.isDone;
                case Coroutine other: return !fixedStep && other.done;
                case CustomYieldInstruction y: return !fixedStep && !y.keepWaiting;
                default: return !fixedStep;
            }
        }

        static void RunCoroutines(bool fixedStep)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) { if (!co.owner || co.done) coroutines.Remove(co); continue; }
                if (Ready(co, fixedStep)) Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime wr) co.waitUntil = Time.realtimeSinceStartup + wr.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) => invokes.Add((owner, method, Time.time + time, repeat));
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time) continue;
                invokes.Remove(inv);
                if (!inv.owner) continue;
                if (inv.repeat > 0) invokes.Add((inv.owner, inv.method, inv.due + inv.repeat, inv.repeat));
                Call(inv.owner, inv.method);
            }
        }

        // Scenes
        static readonly List<(AsyncOperation op, int index)> loads = new List<(AsyncOperation, int)>();
        internal static void StartLoad(AsyncOperation op, int index) => loads.Add((op, index));
        static void AdvanceLoads()
        {
            foreach (var l in loads.ToArray())
            {
                // Progress rises by a fixed 0.15 per frame, whatever the scene holds, so a load
                // reaches 0.9 after six frames. As in Unity, it then holds at 0.9 until
                // allowSceneActivation is true, and only then is the scene switched.
                l.op.progress = Math.Min(0.9f, l.op.progress + 0.15f);
                if (l.op.progress < 0.9f || !l.op.allowSceneActivation) continue;
                loads.Remove(l);
                l.op.progress = 1f; l.op.isDone = true;
                LoadScene(l.index);
            }
        }
        internal static bool HasScene(int index) => scenes.ContainsKey(index);
        internal static int SceneIndex(string name) => scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();

        internal static void LoadScene(int index)
        {
            if (!scenes.ContainsKey(index)) { Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not registered"); return; }
            if (InFrame) { pendingLoad = () => DoLoad(index); return; }
            DoLoad(index);
        }

        static void DoLoad(int index)
        {
            foreach (var go in Objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) DestroyNow(go);
            pendingDestroy.RemoveAll(d => !d.obj);
            SceneManager.active = new Scene(index, scenes[index].name);
            Build(scenes[index].build);
        }

        /// <summary>Finds an object of the current scene by name, inactive ones too (for the host's side).</summary>
        public static GameObject Get(string name) => Objects.FirstOrDefault(o => o && o.name == name);
        /// <summary>All live objects, inactive ones too.</summary>
        public static IReadOnlyList<GameObject> All => Objects;
    }
}
