// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): time, input, logging, PlayerPrefs kept in a
// JSON file, JsonUtility (handed on to Newtonsoft.Json), resources, scene loading, coroutines and inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    /// <summary>
    /// The members here are numbered from 0, unlike Unity, where KeyCode.A is 97, so code that
    /// casts a key to int gets other numbers. Lookups below go by the member's name, not its
    /// number.
    /// </summary>
    public enum KeyCode { A, D, L, S, W, LeftShift }

    // Fed by the host.
    public static class Input
    {
        internal static Presses keys = new Presses();
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();
        public static bool GetKey(KeyCode key) => keys.Held(key.ToString());
        public static bool GetKeyDown(KeyCode key) => keys.Changed(key.ToString(), true);
        public static bool GetKeyUp(KeyCode key) => keys.Changed(key.ToString(), false);
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRateUnbiased { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Warnings and errors go to standard output just like Log, with no level attached. Unity
        /// tags them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static void Quit() => Engine.quit = true;
    }

    // Kept in env PLAYERPREFS_FILE, else PlayerPrefs.json in the current folder; written on each change.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> data;

        internal static void Use(string path)
        {
            file = path;
            data = null;
        }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                file ??= Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";
                var strings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
                data = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file), strings) : null;
                return data ??= new Dictionary<string, object>();
            }
        }

        static void Save() => File.WriteAllText(file, JsonConvert.SerializeObject(Data, Formatting.Indented));

        public static int GetInt(string key) => Data.TryGetValue(key, out var v) && v is long n ? (int)n : 0;
        public static string GetString(string key) => Data.TryGetValue(key, out var v) && v is string s ? s : "";
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, (long)value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteKey(string key)
        {
            if (Data.Remove(key)) Save();
        }
        static void Set(string key, object value)
        {
            Data[key] = value;
            Save();
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft.Json also reads and writes public properties, which Unity's JsonUtility
        /// skips. Unity's version only handles public fields and fields marked SerializeField, so
        /// output here can carry more members.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
    }

    // Prefabs that the host registers by path.
    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var prefab) ? prefab : null;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Waits a frame for null, the given time for WaitForSeconds, and until done for an AsyncOperation.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        int frame;
        float resumeAt;

        internal void Step()
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) done = true;
            else if (frame < Engine.frame && Engine.time >= resumeAt && !(routine.Current is AsyncOperation op && !op.isDone)) Advance();
        }

        internal void Advance()
        {
            frame = Engine.frame;
            bool more = false;
            Engine.Guard(() => more = routine.MoveNext());
            done = !more;
            resumeAt = routine.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class SpaceAttribute : Attribute { }
    public class MultilineAttribute : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A load takes effect at the end of the frame; all but DontDestroyOnLoad objects go.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
