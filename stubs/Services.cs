// Stand-in for Unity's services (UnityEngine): time, screen, input, gravity, PlayerPrefs kept in a
// file, JsonUtility, Resources, the log, the serialization attributes, and AndroidJavaClass (there
// is no Android here: it answers nothing unless a test's own call gave it an answer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// A fixed portrait screen.
    /// </summary>
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>
    /// The host presses and releases; each is seen during the next frame.
    /// </summary>
    public static class Input
    {
        static bool pressNext, releaseNext, down, up;

        /// <summary>
        /// The button number is ignored, so every button reports the one press, unlike Unity, which
        /// tracks each mouse button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;

        public static bool GetMouseButtonUp(int button) => up;

        public static void Press()
        {
            pressNext = true;
        }

        public static void Release()
        {
            releaseNext = true;
        }

        internal static void NextFrame()
        {
            down = pressNext;
            up = releaseNext;
            pressNext = releaseNext = false;
        }
    }

    /// <summary>
    /// Kept in the file that PLAYERPREFS_FILE names (default PlayerPrefs.json in the working folder).
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";

        static Dictionary<string, string> Data => data ??= File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();

        /// <summary>
        /// Every Set and DeleteAll rewrites the whole file at once, unlike Unity, which keeps
        /// changes in memory until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Write()
        {
            File.WriteAllText(Path, JsonSerializer.Serialize(data));
        }

        /// <summary>
        /// A value stored by SetString is parsed here and throws if it is not a number, unlike
        /// Unity, which keeps each key's type and answers defaultValue for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;

        public static void SetInt(string key, int value)
        {
            Data[key] = value.ToString(CultureInfo.InvariantCulture);
            Write();
        }

        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Data[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Write();
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Stable for this machine: a hash of its name.
        /// </summary>
        public static string deviceUniqueIdentifier => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)));
    }

    /// <summary>
    /// Public and [SerializeField] fields, nested classes, lists and enums (as numbers).
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => WriteFields(obj).ToJsonString();

        /// <summary>
        /// Runs no OnEnable.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            object obj = Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonObject node = JsonNode.Parse(json).AsObject();
            foreach (FieldInfo f in Fields(objectToOverwrite.GetType()))
                if (node.TryGetPropertyValue(f.Name, out JsonNode value))
                    f.SetValue(objectToOverwrite, Read(f.FieldType, value));
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        yield return f;
        }

        static JsonNode Write(object value)
        {
            switch (value)
            {
                case null:
                case Object _:
                    return null;
                case string s:
                    return JsonValue.Create(s);
                case bool b:
                    return JsonValue.Create(b);
                case Enum e:
                    return JsonValue.Create(Convert.ToInt32(e));
                case int i:
                    return JsonValue.Create(i);
                case float f:
                    return JsonValue.Create(f);
                case IList list:
                    return new JsonArray(list.Cast<object>().Select(Write).ToArray());
            }
            return WriteFields(value);
        }

        static JsonObject WriteFields(object value)
        {
            var obj = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType()))
                obj[f.Name] = Write(f.GetValue(value));
            return obj;
        }

        static object Read(Type type, JsonNode node)
        {
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node as JsonArray ?? new JsonArray())
                    list.Add(Read(type.GetGenericArguments()[0], item));
                return list;
            }
            if (node == null || typeof(Object).IsAssignableFrom(type))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string))
                return node.GetValue<string>();
            if (type == typeof(bool))
                return node.GetValue<bool>();
            if (type.IsEnum)
                return Enum.ToObject(type, node.GetValue<int>());
            if (type.IsPrimitive)
                return Convert.ChangeType(node.GetValue<double>(), type, CultureInfo.InvariantCulture);
            object obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(node.ToJsonString(), obj);
            return obj;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Assets under Resources/ beside the program: a TextAsset from NAME.txt, a ScriptableObject from
    /// NAME.json, filled and then given OnEnable as an asset is when it loads.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset))
                return File.Exists(file + ".txt") ? new TextAsset { text = File.ReadAllText(file + ".txt") } as T : null;
            if (!File.Exists(file + ".json"))
                return null;
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), asset);
            Engine.Send(asset, "OnEnable");
            return asset;
        }
    }

    /// <summary>
    /// Written to the error stream, so that the host's output stays its own.
    /// </summary>
    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    /// <summary>
    /// There is no Android here: CallStatic answers the default (no pending order) unless a test's
    /// own call to SetAnswer gave an answer for that class and method.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public static void SetAnswer(string className, string methodName, object answer)
        {
            answers[className + "." + methodName] = answer;
        }

        public T CallStatic<T>(string methodName, params object[] args) => answers.TryGetValue(className + "." + methodName, out object a) ? (T)a : default;

        public void Dispose()
        {
        }
    }
}
