// Stand-in for UnityEngine's runtime services: Debug (to stdout), Time (simulated), Application, Screen, Input's
// location service, PlayerPrefs (one file under PLAYERPREFS_DIR), JsonUtility (fields only, as Unity), and the
// attributes the game's scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Gives the game's scripts Unity's runtime statics with fixed or simulated values, a
    /// PlayerPrefs kept in one JSON file whose int, float and string entries each carry a type tag,
    /// a JsonUtility built on reflection over fields, and attribute types that keep no data. Debug
    /// keeps every line in Lines as well as printing it, and Log ignores its context argument.
    /// </summary>
    public static class Debug
    {
        /// <summary>Every line logged, for the tests; each is also written to stdout.</summary>
        public static readonly List<string> Lines = new List<string>();
        static void Write(string kind, object message)
        {
            string line = kind + (message ?? "Null");
            lock (Lines) Lines.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("[warn] ", message);
        public static void LogError(object message) => Write("[error] ", message);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one thirtieth of a second here, unlike Unity, where it is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 30f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static void Reset()
        {
            time = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath => PlayerPrefs.Dir;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string identifier => "com.example.findiff";
        public static string productName => "FindDifferences";
        public static string version => "1.0";
        /// <summary>
        /// Always local-network reachable here, unlike Unity, which reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Only logs the address here, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 here, unlike Unity, which gives the real display's
        /// pixels.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude;
    }

    /// <summary>The phone's location service: the user has it switched off.</summary>
    public class LocationService
    {
        /// <summary>
        /// Always false here, unlike Unity, which reads the device's setting; Start below sets
        /// status to Failed at once.
        /// </summary>
        public bool isEnabledByUser => false;
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData => new LocationInfo();
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) => status = LocationServiceStatus.Failed;
        public void Stop() => status = LocationServiceStatus.Stopped;
    }

    public static class Input
    {
        public static readonly LocationService location = new LocationService();
    }

    /// <summary>Saved on every change, in one JSON file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        internal static string Dir
        {
            get
            {
                string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? "playerprefs");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        static string FilePath => Path.Combine(Dir, "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(loadedFrom))
                        foreach (var p in JsonDocument.Parse(File.ReadAllText(loadedFrom)).RootElement.EnumerateObject())
                        {
                            var v = p.Value.GetProperty("v");
                            switch (p.Value.GetProperty("t").GetString())
                            {
                                case "int": values[p.Name] = v.GetInt32(); break;
                                case "float": values[p.Name] = v.GetSingle(); break;
                                default: values[p.Name] = v.GetString(); break;
                            }
                        }
                }
                return values;
            }
        }

        static void Save()
        {
            var o = Values.ToDictionary(p => p.Key, p => new Dictionary<string, object>
            {
                ["t"] = p.Value is int ? "int" : p.Value is float ? "float" : "string",
                ["v"] = p.Value
            });
            File.WriteAllText(FilePath, JsonSerializer.Serialize(o, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        /// <summary>Reads the file again (tests change PLAYERPREFS_DIR or the file between runs).</summary>
        public static void Reload() => values = null;

        /// <summary>
        /// Each change writes the whole file at once here, unlike Unity, which writes changes out
        /// on Save or on quitting.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
        public static void Save(bool _ = true) => Save();
    }

    /// <summary>Unity's JsonUtility: public and [SerializeField] fields only (never properties), nested [Serializable]
    /// classes, arrays and lists; what the JSON lacks keeps the object's own value.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        /// <summary>
        /// prettyPrint is ignored here, unlike Unity, which indents the output when it is true.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            Write(sb, obj, obj.GetType());
            return sb.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            object o = Activator.CreateInstance(type, true);
            Fill(JsonDocument.Parse(json).RootElement, o);
            return o;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var list = new List<FieldInfo>();
            for (var x = t; x != null && x != typeof(object) && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject); x = x.BaseType)
                list.InsertRange(0, x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType)));
            return list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t != typeof(decimal) && t != typeof(DateTime);
        }

        static void Write(StringBuilder sb, object v, Type t)
        {
            if (t == typeof(string)) { sb.Append(JsonSerializer.Serialize((string)v ?? "", Options)); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t.IsEnum) { sb.Append(Convert.ToInt64(v)); return; }
            if (t == typeof(float)) { sb.Append(((float)v).ToString("R", System.Globalization.CultureInfo.InvariantCulture)); return; }
            if (t == typeof(double)) { sb.Append(((double)v).ToString("R", System.Globalization.CultureInfo.InvariantCulture)); return; }
            if (t.IsPrimitive) { sb.Append(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(t)) { sb.Append("{\"instanceID\":").Append(v is Object o && o ? o.GetInstanceID() : 0).Append('}'); return; }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                foreach (var x in (IEnumerable)v ?? new object[0])
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, x, et);
                }
                sb.Append(']');
                return;
            }
            if (v == null) v = Activator.CreateInstance(t, true);
            sb.Append('{');
            bool firstField = true;
            foreach (var f in Fields(t))
            {
                if (!firstField) sb.Append(',');
                firstField = false;
                sb.Append('"').Append(f.Name).Append("\":");
                Write(sb, f.GetValue(v), f.FieldType);
            }
            sb.Append('}');
        }

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        static void Fill(JsonElement e, object o)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (var f in Fields(o.GetType()))
                if (e.TryGetProperty(f.Name, out var v))
                {
                    object cur = f.GetValue(o);
                    var r = Read(v, f.FieldType, cur);
                    if (r.ok) f.SetValue(o, r.value);
                }
        }

        static (bool ok, object value) Read(JsonElement v, Type t, object cur)
        {
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                if (t == typeof(string)) return (v.ValueKind == JsonValueKind.String, v.ValueKind == JsonValueKind.String ? v.GetString() : null);
                if (t == typeof(bool)) return (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False, v.ValueKind == JsonValueKind.True);
                if (t.IsEnum) return (v.ValueKind == JsonValueKind.Number, v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : null);
                if (t.IsPrimitive)
                {
                    if (v.ValueKind != JsonValueKind.Number) return (false, null);
                    if (t == typeof(float) || t == typeof(double)) return (true, Convert.ChangeType(v.GetDouble(), t, inv));
                    return (true, v.TryGetInt64(out long l) ? Convert.ChangeType(l, t, inv) : Convert.ChangeType(Math.Round(v.GetDouble()), t, inv));
                }
                if (typeof(Object).IsAssignableFrom(t)) return (false, null);
                if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    if (v.ValueKind != JsonValueKind.Array) return (false, null);
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var items = new List<object>();
                    foreach (var x in v.EnumerateArray())
                    {
                        var r = Read(x, et, null);
                        items.Add(r.ok ? r.value : (et.IsValueType ? Activator.CreateInstance(et) : null));
                    }
                    if (t.IsArray)
                    {
                        var arr = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        return (true, arr);
                    }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var x in items) list.Add(x);
                    return (true, list);
                }
                object o = cur ?? Activator.CreateInstance(t, true);
                Fill(v, o);
                return (true, o);
            }
            catch (Exception)
            {
                return (false, null);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string menuName; public string fileName; public int order; }
    /// <summary>
    /// The type argument is dropped here, unlike Unity, where RequireComponent names a component
    /// that is added along with this one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
