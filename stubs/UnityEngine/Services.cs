// Stand-in for the Unity engine: Debug, PlayerPrefs, JsonUtility, Resources, Application, Screen, Input,
// SceneManager and the attributes. A plain re-implementation from the members the game calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's logging, saved preferences, JSON serialization, resource loading,
    /// application and screen info, pointer input, layer names and scene loading with in-process
    /// code. Preferences live in a dictionary that is saved as JSON. JsonUtility applies Unity's
    /// field rules through Newtonsoft.Json. Resources reads JSON files beside the program and
    /// caches every result, a null result included.
    /// </summary>
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        void Log(LogType type, object message);
    }

    public static class Debug
    {
        private sealed class Logger : ILogger
        {
            public void Log(LogType type, object message) => Write(type, message);
        }

        /// <summary>Where log lines go; the host may silence plain logs.</summary>
        public static Action<LogType, string> Sink = (t, m) => Console.Error.WriteLine($"[{t}] {m}");
        public static ILogger unityLogger { get; } = new Logger();
        /// <summary>
        /// Always false here; Unity reports true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        private static void Write(LogType t, object m) => Sink(t, m?.ToString() ?? "Null");
        public static void Log(object m) => Write(LogType.Log, m);
        public static void LogFormat(string f, params object[] a) => Write(LogType.Log, string.Format(f, a));
        public static void LogWarning(object m) => Write(LogType.Warning, m);
        public static void LogError(object m) => Write(LogType.Error, m);
        public static void LogException(Exception e) => Sink(LogType.Exception, e.ToString());
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// The Draw methods draw nothing here; in Unity they draw into the Editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }

    /// <summary>Kept in memory, written by Save() to persistentDataPath/PlayerPrefs.json.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, JToken> values;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        private static Dictionary<string, JToken> Values => values ??= File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JToken>()
            : new Dictionary<string, JToken>();

        internal static void Reload() => values = null;
        public static IReadOnlyDictionary<string, JToken> All => Values;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v.Type == JTokenType.Integer ? v.Value<int>() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && (v.Type == JTokenType.Float || v.Type == JTokenType.Integer) ? v.Value<float>() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v.Type == JTokenType.String ? v.Value<string>() : defaultValue;
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }

    /// <summary>Unity's rules (public and [SerializeField] fields of [Serializable] types), with Newtonsoft.Json doing the work.</summary>
    public static class JsonUtility
    {
        private sealed class UnityRules : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var list = new List<MemberInfo>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                            list.Add(f);
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && objectType.GetConstructor(Type.EmptyTypes) == null && !typeof(Object).IsAssignableFrom(objectType))
                    c.DefaultCreator = () => objectType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(objectType, true)
                        : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                return c;
            }

            private static bool Serializable(Type t)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
                if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
                return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition;
            }
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityRules(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            if (string.IsNullOrEmpty(json)) return Activator.CreateInstance(type, true);
            var obj = Activator.CreateInstance(type, true);
            JsonConvert.PopulateObject(json, obj, Settings);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json)) JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>Loads settings assets from Resources/&lt;path&gt;.json beside the program; art without a file is a blank placeholder.</summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        private static readonly HashSet<Type> placeholders = new HashSet<Type>
        {
            typeof(Material), typeof(Sprite), typeof(Mesh), typeof(AudioClip), typeof(Shader), typeof(Font),
        };

        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        internal static void Register(string path, Object asset) => loaded[(path, asset.GetType())] = asset;
        /// <summary>
        /// When no file exists, art types get a blank instance and GameObject paths get an inactive
        /// object, where Unity's Load returns null for a missing asset.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out var cached)) return cached;
            var file = Path.Combine(Folder, path + ".json");
            Object result = null;
            if (File.Exists(file))
            {
                if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    var so = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                    result = so;
                }
                else if (type.IsAssignableFrom(typeof(TextAsset))) result = new TextAsset(File.ReadAllText(file));
            }
            else if (placeholders.Contains(type)) result = (Object)Activator.CreateInstance(type, true);
            else if (type == typeof(GameObject)) result = Placeholder(path);
            if (result != null) result.name = Path.GetFileName(path);
            return loaded[(path, type)] = result;
        }

        private static GameObject Placeholder(string path)
        {
            var go = new GameObject(Path.GetFileName(path));
            go.SetActive(false);
            Object.DontDestroyOnLoad(go);
            return go;
        }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable = 0 }
    public enum SystemLanguage { Japanese = 22, English = 10, Korean = 23 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(p) ? Path.GetFullPath("PersistentData") : p;
            }
        }
        /// <summary>
        /// Fixed here: the platform is always LinuxPlayer and the editor flag is always false;
        /// Unity reports the player that is actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        /// <summary>
        /// Fixed strings here; Unity takes these values from the player settings.
        /// </summary>
        public static string identifier => "com.standin.game";
        public static string productName => "Game";
        public static string version => "1.0";
        /// <summary>The device's language: the environment variable UNITY_SYSTEM_LANGUAGE (a SystemLanguage name), else English.</summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), out SystemLanguage language) ? language : SystemLanguage.English;
        /// <summary>
        /// Always NotReachable here; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability networkReachability => NetworkReachability.NotReachable;
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// Only records and prints the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine($"[url] opened {url}"); }
        /// <summary>
        /// Only saves preferences and keeps running; Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit() { PlayerPrefs.Save(); }
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        /// <summary>The device's advertising id, with tracking allowed, at the end of the frame.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
        {
            Engine.RunWhen(() => true, () => callback(Device.AdvertisingId, true, null));
            return true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields with a fixed portrait size here, and the safe area is always the whole
        /// screen; in Unity these values are read-only and come from the display.
        /// </summary>
        public static int width = 750, height = 1334;
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public static class Input
    {
        private static Vector2 nextPos, pos;
        private static bool nextDown, down, wasDown;
        internal static void SetPointer(Vector2 p, bool d) { nextPos = p; nextDown = d; }
        internal static void BeginFrame() { wasDown = down; down = nextDown; pos = nextPos; }
        public static Vector3 mousePosition => pos;
        /// <summary>
        /// Only button 0 ever reads as pressed here; Unity also tracks the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !wasDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !down && wasDown;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Only 0 or 1 here; Unity reports progress in between while a load runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    [Serializable]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>Built-in layers by name; any other name gets a stable user layer number from 8 up.</summary>
        public static int NameToLayer(string name)
        {
            // A name that is not a built-in layer gets a new user layer here; Unity's NameToLayer
            // returns -1 for such a name.
            int i = Array.IndexOf(names, name);
            if (i >= 0) return i;
            if (!userLayers.Contains(name)) userLayers.Add(name);
            return 8 + userLayers.IndexOf(name) % 24;
        }
        private static readonly List<string> userLayers = new List<string>();
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
    /// <summary>
    /// The tooltip text is dropped here; Unity keeps it for the Inspector.
    /// </summary>
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } public string fileName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public GameObject[] GetRootGameObjects() => Host.Roots().Where(g => !g.dontDestroy).ToArray();
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene("");
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        public static Scene GetActiveScene() => active;
        /// <summary>As in Unity, the scene changes at the end of the current frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.pendingScene = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.RunWhen(() => true, () => { Engine.LoadScene(sceneName); op.isDone = true; });
            return op;
        }
    }
}
