// Stand-in for the Unity engine (UnityEngine): the player loop. The host (example/) registers scene
// builders, feeds input and calls Frame; this class makes the engine's calls to the scripts: Awake
// and OnEnable once a scene is built, Start before a component's first frame, FixedUpdate with the
// physics, Update, coroutines, LateUpdate, OnGUI per event, end-of-frame coroutines, then destroys
// and scene loads.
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
        public const float FrameTime = 1f / 30f;

        /// <summary>Where the stand-ins print what the player would see outside the game screen.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Where Debug.Log and its kin go.</summary>
        public static TextWriter LogOut = Console.Error;
        /// <summary>Every error logged since the last Reset, exceptions of scripts included.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static string ResourcesPath = "Resources";

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool creatingPrefab;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static bool building;
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static float fixedAccumulator;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Clears every object and all engine state, for a fresh start of the game.</summary>
        public static void Reset(int screenWidth, int screenHeight, bool debugBuild)
        {
            objects.Clear(); pendingAwake.Clear(); destroyQueue.Clear(); coroutines.Clear(); nextFrame.Clear();
            scenes.Clear(); Errors.Clear();
            pendingScene = null; pendingOperation = null; fixedAccumulator = 0;
            Screen.width = screenWidth; Screen.height = screenHeight;
            Debug.isDebugBuild = debugBuild;
            Debug.logCallback = null;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            PlayerPrefs.Load();
            Social.Reset();
            Physics.Reset();
            // Seeded with 1 on every Reset, so each run draws the same numbers, unlike Unity,
            // whose seed differs from run to run.
            Random.rng = new System.Random(1);
            Application.loadedLevelName = string.Empty;
        }

        /// <summary>A GameObject held as an asset: found by nothing, sent no messages, only copied.</summary>
        public static GameObject NewPrefab(string name, Action<GameObject> setup)
        {
            bool was = creatingPrefab;
            creatingPrefab = true;
            try
            {
                var go = new GameObject(name);
                setup(go);
                return go;
            }
            finally { creatingPrefab = was; }
        }

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.keep && !go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            Application.loadedLevelName = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (Behaviour b in pendingAwake.ToArray()) Wake(b);
            pendingAwake.Clear();
        }

        /// <summary>Runs one frame of the player loop with the input the host set.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            Action[] scheduled = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in scheduled) Guard(a);

            foreach (Behaviour b in Live()) EnsureStarted(b);
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Broadcast("Update");
            StepCoroutines();
            Broadcast("LateUpdate");
            GUI.RunEvents(Input.frameEvent);
            StepCoroutines(true);
            ProcessDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null; pendingOperation = null;
                LoadScene(name);
                if (op != null) op.isDone = true;
            }
        }

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        internal static void Schedule(Action action) { nextFrame.Add(action); }

        internal static void Register(GameObject go)
        {
            if (!go.prefab) objects.Add(go);
        }

        internal static void Added(Component c)
        {
            var b = c as Behaviour;
            if (b == null || c.gameObject.prefab) return;
            if (building) pendingAwake.Add(b);
            else Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            SendMessage(b, "Awake");
            SyncEnabled(b);
        }

        internal static void SyncEnabled(Behaviour b)
        {
            if (!b.awoken || b.destroyed) return;
            bool on = b.enabled && !b.gameObject.destroyed;
            if (on == b.enableSent) return;
            b.enableSent = on;
            SendMessage(b, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Behaviours of live objects that take per-frame calls, in creation order.</summary>
        static List<Behaviour> Live()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                {
                    var b = c as Behaviour;
                    if (b != null && b.awoken && b.enabled && !b.destroyed) list.Add(b);
                }
            }
            return list;
        }

        static void EnsureStarted(Behaviour b)
        {
            if (b.started) return;
            b.started = true;
            object r = SendMessage(b, "Start");
            var routine = r as IEnumerator;
            if (routine != null) StartCoroutine((MonoBehaviour)b, routine);
        }

        /// <summary>Calls the message on every live behaviour that has it, starting any not started yet.</summary>
        internal static void Broadcast(string message, Action<Behaviour> before = null)
        {
            foreach (Behaviour b in Live())
            {
                if (!b.enabled || b.destroyed || Find(b.GetType(), message) == null) continue;
                EnsureStarted(b);
                if (!b.enabled || b.destroyed) continue;
                if (before != null) before(b);
                SendMessage(b, message);
            }
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[key] = m;
        }

        /// <summary>Calls the named message on a component whatever its access; an exception is logged, as the engine does.</summary>
        internal static object SendMessage(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return null;
            object result = null;
            Guard(() => result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args));
            return result;
        }

        /// <summary>Sends the message to every live behaviour on the object.</summary>
        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                var b = c as Behaviour;
                if (b != null && b.awoken && b.enabled && !b.destroyed) SendMessage(b, name, arg);
            }
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        // Coroutines.

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.resumeFrame = Time.frameCount + 1;
            co.resumeTime = 0; co.waitOperation = null; co.waitCoroutine = null;
            co.endOfFrame = y is WaitForEndOfFrame;
            if (co.endOfFrame) co.resumeFrame = Time.frameCount;
            var wait = y as WaitForSeconds;
            if (wait != null) co.resumeTime = Time.time + wait.seconds;
            co.waitOperation = y as AsyncOperation;
            co.waitCoroutine = y as Coroutine;
            var nested = y as IEnumerator;
            if (nested != null) co.waitCoroutine = StartCoroutine(co.owner, nested);
        }

        static void StepCoroutines(bool endOfFrame = false)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.endOfFrame != endOfFrame) continue;
                if (co.owner.destroyed || co.owner.gameObject.destroyed) { co.done = true; continue; }
                if (Time.frameCount < co.resumeFrame || Time.time < co.resumeTime) continue;
                if (co.waitOperation != null && !co.waitOperation.isDone) continue;
                if (co.waitCoroutine != null && !co.waitCoroutine.done) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Destroy, instantiate, find.

        internal static void Destroy(Object obj)
        {
            // A Transform is silently ignored here, while Unity logs an error that a Transform
            // can't be destroyed and that the GameObject should be destroyed instead.
            if (ReferenceEquals(obj, null) || obj.destroyed || obj.destroyPending || obj is Transform) return;
            obj.destroyPending = true;
            destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            Object[] queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                var go = o as GameObject;
                if (go != null) DestroyNow(go);
                else if (o is Component) DestroyComponent((Component)o);
                else o.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            Transform parent = go.transform.parent;
            if (parent != null) parent.children.Remove(go.transform);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            var b = c as Behaviour;
            if (b != null && b.enableSent) { b.enableSent = false; SendMessage(b, "OnDisable"); }
            if (b != null && b.awoken) SendMessage(b, "OnDestroy");
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in objects)
            {
                if (go.destroyed) continue;
                if (type == typeof(GameObject)) return go;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>Copies a GameObject (or a component's object) with its children, components and field values.</summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var originalComponent = original as Component;
            GameObject source = originalComponent != null ? originalComponent.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, map);
            foreach (Object o in map.Values.ToArray())
            {
                var c = o as Component;
                if (c != null) RemapFields(c, map);
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Object o in map.Values.ToArray())
                if (o is Behaviour) Added((Component)o);
            return originalComponent != null ? map[originalComponent] : copy;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
            map[source] = go;
            Transform from = source.transform, to = go.transform;
            map[from] = to;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and a copied array or list stays shared with the source. Unity's Instantiate
                // copies only serialized fields, giving arrays and lists their own copies, and
                // leaves other fields at their initial values.
                var copy = (Component)clone.Invoke(c, null);
                copy.gameObject = go;
                var b = copy as Behaviour;
                if (b != null) { b.awoken = b.started = b.enableSent = false; }
                var r = copy as Renderer;
                if (r != null) r.instanceMaterial = null;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.parent = to;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return go;
        }

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c) as Object;
                    Object mapped;
                    if (value != null && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
                }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here; in Unity 0.02 is only the default, and scripts can set
        /// it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        /// <summary>Unscaled time: sounds keep playing while the game is paused.</summary>
        internal static float realTime;

        internal static void Reset() { time = deltaTime = realTime = 0; frameCount = 0; timeScale = 1; }
        internal static void Advance()
        {
            frameCount++;
            // Every frame lasts FrameTime scaled by timeScale, so at timeScale 0.5 each frame adds
            // 1/60 s, whereas Unity measures deltaTime from the real time the frame took.
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
            realTime += Engine.FrameTime;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static bool fullScreen;
        public static bool showCursor = true;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild { get; internal set; }
        internal static Application.LogCallback logCallback;

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        /// <summary>
        /// These draw nothing in this stub; Unity shows such lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error) Engine.Errors.Add(text);
            Engine.LogOut.WriteLine("[" + type.ToString().ToLowerInvariant() + "] " + text);
            Application.LogCallback callback = logCallback;
            if (callback != null)
            {
                logCallback = null; // a callback that logs again is not called back again
                try { callback(text, string.Empty, type); } finally { logCallback = callback; }
            }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>
        /// Always false in this stub; in Unity this is true while running in the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestScene(name); }

        /// <summary>A call into the web page that hosts the game: printed.</summary>
        public static void ExternalCall(string functionName, params object[] args)
        {
            Engine.Out.WriteLine("ExternalCall " + functionName + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
        }
        /// <summary>Opening a link in the browser or the store: printed.</summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL " + url); }
        public static void RegisterLogCallback(LogCallback handler) { Debug.logCallback = handler; }
    }

    public enum SystemLanguage { Danish, English, Unknown }
    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Good;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// These are fixed values here, whereas Unity reports the device's own shader level, fill
        /// rate and graphics memory.
        /// </summary>
        public static int graphicsShaderLevel { get { return 30; } }
        public static int graphicsPixelFillrate { get { return 3000; } }
        public static int graphicsMemorySize { get { return 512; } }
    }

    /// <summary>Saved settings: one file, whose path is in MINIGOLF_PREFS (default: playerprefs.txt in the working folder).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("MINIGOLF_PREFS") ?? "playerprefs.txt"; }
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split(new[] { '\t' }, 3);
                if (parts.Length < 3) continue;
                string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                values[key] = parts[0] == "int" ? (object)int.Parse(text, inv) : parts[0] == "float" ? (object)float.Parse(text, inv) : text;
            }
        }

        /// <summary>
        /// Only this call writes the file, while Unity also writes its preferences to disk when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            var lines = values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
                + Uri.EscapeDataString(kv.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture)));
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
    }
}
