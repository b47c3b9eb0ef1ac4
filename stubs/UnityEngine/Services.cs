// Plain stand-in of the Unity engine (no rendering): time, screen, application, console log, input, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0;
            timeScale = 1;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// The fullscreen argument is ignored, and only the reported width and height change, at
        /// once.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Italian,
        Japanese,
        Portuguese,
        Russian,
        Spanish,
        Ukrainian,
        Unknown
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// A fixed value here, where Unity reports the identifier the build was made with;
        /// persistentDataPath falls back to a folder of this name.
        /// </summary>
        public static string identifier => "com.example.app";
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static string persistentDataPath
        {
            // Settable here to redirect storage, such as PlayerPrefs, while in Unity it is
            // read-only.
            get { return dataPath ?? Path.Combine(Path.GetTempPath(), identifier); }
            set { dataPath = value; }
        }

        /// <summary>
        /// Only writes the URL to the console instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            systemLanguage = SystemLanguage.English;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode
    {
        None, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        private static bool pressed, held, down, up;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void Press(bool isDown, Vector3 position)
        {
            pressed = isDown;
            mousePosition = position;
        }

        internal static void Press(KeyCode key) => pendingKeys.Add(key);

        internal static void Advance()
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void Reset()
        {
            pressed = held = down = up = false;
            keys.Clear();
            pendingKeys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    // Kept as JSON in PlayerPrefs.json under Application.persistentDataPath; written on every change, re-read when the path changes.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> data;
        private static string loadedFrom;

        private static Dictionary<string, string> Data
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return data;
            }
        }

        private static T Get<T>(string key, char type, T defaultValue, Func<string, T> parse) =>
            Data.TryGetValue(key, out var v) && v[0] == type ? parse(v.Substring(1)) : defaultValue;

        private static void Set(string key, string value)
        {
            Data[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i', defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f', defaultValue, s => float.Parse(s, CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Get(key, 's', defaultValue, s => s);
        public static void SetInt(string key, int value) => Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Data.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save()
        {
            var d = Data;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(d));
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Only a file named path plus .txt, in a Resources folder beside the running program,
            // is found, and it comes back as a new TextAsset, while Unity loads assets of any type
            // built into the player.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
