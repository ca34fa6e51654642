// Stand-in for the Unity engine (UnityEngine): a plain replacement that lets the game's scripts
// run outside Unity. Only the members the game calls. Objects, components and their lifecycle
// (Reset, Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, coroutines, Invoke),
// Instantiate, Resources and PlayerPrefs. The host drives frames with Engine.Tick; tests clear
// every state with Engine.Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Host-only entries: frames and a full reset.</summary>
    public static class Engine
    {
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> posted = new List<Action>();
        internal static double clock;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Tick(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            var live = Live();
            foreach (var c in live)
                if (!c.started && Running(c)) { c.started = true; Send(c, "Start"); }
            foreach (var c in live) if (c.started && Running(c)) Send(c, "Update");
            var actions = posted.ToArray();
            posted.Clear();
            foreach (var a in actions) a();
            foreach (var co in coroutines.ToArray())
                if (!co.owner.isActiveAndEnabledObject || !co.Step()) coroutines.Remove(co);
            DG.Tweening.DOTween.Step(deltaTime);
            foreach (var c in live) if (c.started && Running(c)) Send(c, "LateUpdate");
            Input.wasPressed = Input.mousePressed;
        }

        /// <summary>Destroys every object and clears every engine state (for tests).</summary>
        public static void Reset()
        {
            // Again while teardown handlers create objects (a singleton found missing makes a new one).
            while (components.Count > 0)
                foreach (var c in components.Where(c => c is Transform && c.transform.parent == null).ToList())
                    c.gameObject.DestroyTree();
            coroutines.Clear();
            posted.Clear();
            DG.Tweening.DOTween.Clear();
            Resources.Clear();
            PlayerPrefs.data = null;
            SceneManagement.SceneManager.Clear();
            Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance = new Firebase.RemoteConfig.FirebaseRemoteConfig();
            Input.mousePressed = Input.wasPressed = false;
            clock = 0;
        }

        internal static List<Component> Live() => components.Where(c => !c.destroyed).ToList();

        static bool Running(Component c) => !c.destroyed && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy;

        internal static void Post(Action action) => posted.Add(action);

        /// <summary>Calls a message method (private ones too) found on the component's type or its bases.</summary>
        internal static object Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return null;
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            return result;
        }

        internal static void Activate(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
        }

        internal static void Deactivate(Component c)
        {
            if (!c.awoken || (c is Behaviour b && !b.enabled)) return;
            Send(c, "OnDisable");
            coroutines.RemoveAll(co => co.owner == c);
        }

        internal static bool IsSerialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsStatic && !f.IsInitOnly
            && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType);

        /// <summary>Clones a GameObject tree with its components; references inside the tree point at the copies.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            // A ScriptableObject is copied member by member, so the copy keeps the original's name
            // and shares any list or array with it; Unity's Instantiate gives the copy its own
            // serialized data and a name ending in (Clone).
            if (original is ScriptableObject so) return (Object)so.CloneAsset();
            var srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(srcRoot, null, map, pairs);
            root.name = srcRoot.name + "(Clone)";
            foreach (var (src, dst) in pairs)
                for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (IsSerialized(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
            root.transform.SetParent(parent, false);
            root.SetActive(srcRoot.activeSelf);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform.GetType()) { tag = src.tag };
            go.active = parent != null && src.activeSelf;
            if (parent != null) go.transform.SetParent(parent, false);
            map[src] = go;
            foreach (var c in src.comps)
            {
                var copy = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // Only a list holding an Object is copied here, so any other list or array field ends
            // up shared by the original and the clone; Unity's Instantiate gives the clone its own
            // copy.
            if (value is IList list && list.Count > 0 && list.Cast<object>().Any(x => x is Object))
            {
                var copy = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
                for (int i = 0; i < copy.Count; i++) copy[i] = Remap(copy[i], map);
                return copy;
            }
            return value;
        }
    }

    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);

        /// <summary>
        /// rotation is ignored here and only the position is applied; Unity also sets the clone's
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var clone = Instantiate(original, parent);
            (clone as GameObject ?? (clone as Component)?.gameObject).transform.position = position;
            return clone;
        }

        /// <summary>
        /// Destruction happens at once here, with OnDisable and OnDestroy run inside this call;
        /// Unity defers Object.Destroy to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && !c.destroyed) { c.gameObject.comps.Remove(c); c.DestroyComponent(); }
            else if (obj != null) obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().OfType<T>().FirstOrDefault(c => (c as Component).gameObject.activeInHierarchy);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        internal bool asset;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            var rect = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Attach((Component)Activator.CreateInstance(rect, true));
            foreach (var t in components.Where(t => t != rect)) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            comps.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            // Reset is sent on every AddComponent here, but Unity calls Reset only in the editor,
            // never at runtime.
            Engine.Send(c, "Reset");
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public Component GetComponent(Type type) => comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public void SetActive(bool value)
        {
            if (active == value) return;
            var tree = Tree().Select(g => (g, g.activeInHierarchy)).ToList();
            active = value;
            foreach (var (g, was) in tree)
                if (g.activeInHierarchy != was)
                    foreach (var c in g.comps.ToArray())
                        if (was) Engine.Deactivate(c); else Engine.Activate(c);
        }

        /// <summary>Unity's SendMessage: calls the method on every component that has it.</summary>
        public void SendMessage(string methodName, params object[] value)
        {
            // A component without the method is skipped silently here, while Unity's SendMessage
            // by default logs an error when no component receives the message; Unity also passes
            // at most one argument.
            foreach (var c in comps.ToArray()) Engine.Send(c, methodName, value);
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));

        internal void DestroyTree()
        {
            if (destroyed) return;
            transform.SetParent(null);
            foreach (var g in Tree().ToList())
            {
                foreach (var c in g.comps.ToArray())
                {
                    if (g.activeInHierarchy) Engine.Deactivate(c);
                    c.DestroyComponent();
                }
                g.destroyed = true;
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        internal bool isActiveAndEnabledObject => !destroyed && gameObject.activeInHierarchy;

        internal void DestroyComponent()
        {
            if (awoken) Engine.Send(this, "OnDestroy");
            destroyed = true;
            Engine.components.Remove(this);
            Engine.coroutines.RemoveAll(co => co.owner == this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            if (co.Step()) Engine.coroutines.Add(co);
            return co;
        }

        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        double waitUntil;

        /// <summary>Runs until the next yield; false once the routine has ended.</summary>
        internal bool Step()
        {
            if (Engine.clock + 1e-5 < waitUntil) return true;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: waitUntil = Engine.clock + w.seconds; return true;
                    case IEnumerator nested: stack.Push(nested); continue;
                    // Anything else, a yielded Coroutine included, waits one frame here; Unity
                    // holds a routine that yields a Coroutine until that one finishes.
                    default: return true;
                }
            }
            return false;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
        internal object CloneAsset() => MemberwiseClone();
    }

    /// <summary>Assets: what the host registered, else ScriptableObjects read from the JSON files under
    /// Assets/Resources; a Sprite, Material or AudioClip nothing registered is a blank placeholder.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host-only: makes obj the asset at path (a GameObject becomes a prefab, out of the scene).</summary>
        public static void Register(string path, Object obj)
        {
            if (obj is GameObject go) go.asset = true;
            assets[path] = obj;
        }

        internal static void Clear() => assets.Clear();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (!assets.TryGetValue(path, out var asset))
            {
                var dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
                if (typeof(ScriptableObject).IsAssignableFrom(type) && file != null)
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    JsonConvert.PopulateObject(File.ReadAllText(file), asset, JsonUtility.Settings);
                }
                else if (type == typeof(Sprite) || type == typeof(Material) || type == typeof(AudioClip))
                    asset = (Object)Activator.CreateInstance(type, true);
                else return null;
                asset.name = Path.GetFileName(path);
                assets[path] = asset;
            }
            return asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : asset;
        }
    }

    /// <summary>Unity's serializer rules (public and [SerializeField] fields) over Newtonsoft.Json; an
    /// Object reference is written as its name and read back through Resources.Load.</summary>
    public static class JsonUtility
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new ObjectReferenceConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj, bool prettyPrint = false) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);

        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(Engine.IsSerialized).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
                JToken.Load(reader) is JValue v && v.Value is string path ? Resources.Load(path, objectType) : null;

            /// <summary>
            /// Unity's JsonUtility writes such a reference as an instance ID rather than a name.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                writer.WriteValue(((Object)value).name);
        }
    }

    /// <summary>Saved as a JSON file under Application.persistentDataPath; every change is written at once.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Data => data ??= File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
            : new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => Data.TryGetValue(key, out var v) ? (T)Convert.ChangeType(v, typeof(T)) : defaultValue;

        static void Set(string key, object value)
        {
            Data[key] = value;
            // Unlike this stub, Unity keeps Set changes in memory until Save is called or the
            // application quits.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data));
        }
    }

    public static class Application
    {
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
        /// <summary>Raised for every Debug message: (message, stack trace, type).</summary>
        public static event Action<string, string, LogType> logMessageReceived;

        internal static void Log(object message, LogType type)
        {
            var text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
            // The stack trace passed to listeners is always empty here; Unity supplies the trace
            // of the logging call.
            logMessageReceived?.Invoke(text, "", type);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message, LogType.Log);
        public static void LogWarning(object message) => Application.Log(message, LogType.Warning);
        public static void LogError(object message) => Application.Log(message, LogType.Error);
        public static void LogException(Exception exception) => Application.Log(exception, LogType.Exception);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.clock;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
    }

    /// <summary>Mouse state: the host sets mousePressed and mousePosition before a frame.</summary>
    public static class Input
    {
        public static bool mousePressed;
        internal static bool wasPressed;
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only button 0 is modelled, so the right and middle buttons always read as not pressed,
        /// unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed && !wasPressed;
        public static bool GetMouseButton(int button) => button == 0 && mousePressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mousePressed && wasPressed;
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        /// <summary>
        /// Screen size is a fixed 1080 by 1920 unless the host sets it; Unity reports the real
        /// display's size, and these values are read-only there.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static ScreenOrientation orientation;
        static Rect? safe;
        public static Rect safeArea { get => safe ?? new Rect(0, 0, width, height); set => safe = value; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs a line and nothing vibrates, whereas Unity vibrates a handheld device.
        /// </summary>
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    /// <summary>Attributes the scripts carry; they change nothing here but the serializer's choices.</summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.Scripting
{
    public sealed class PreserveAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    /// <summary>Loading a scene destroys the root objects not kept by DontDestroyOnLoad, then raises
    /// sceneLoaded, where the host builds the scene's objects.</summary>
    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        static Scene active;

        internal static void Clear() => active = default;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.Post(() => Progress(op, sceneName));
            return op;
        }

        static void Progress(AsyncOperation op, string sceneName)
        {
            op.progress = 0.9f;
            if (!op.allowSceneActivation)
            {
                Engine.Post(() => Progress(op, sceneName));
                return;
            }
            foreach (var c in Engine.Live().Where(c => c is Transform && c.transform.parent == null && !c.gameObject.persistent && !c.gameObject.asset))
                c.gameObject.DestroyTree();
            active = new Scene { name = sceneName };
            op.progress = 1;
            op.isDone = true;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
