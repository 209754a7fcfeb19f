// Stand-ins for UnityEngine's static services: Time (a fixed 1/60 s frame scaled by timeScale),
// Debug (prints a line each), Application, Screen, PlayerPrefs (a real file under
// persistentDataPath, which GAME_DATA_DIR sets), Resources (what the host registers by path)
// and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float scaled, unscaled, fixedT, scale = 1f;
        static bool inFixed;
        internal static float levelLoadTime;
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        public static float deltaTime => inFixed ? fixedDeltaTime : Engine.FrameStep * scale;
        public static float time => inFixed ? fixedT : scaled;
        public static float realtimeSinceStartup => unscaled;
        public static float timeSinceLevelLoad => scaled - levelLoadTime;
        public static float fixedTime => fixedT;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static void Advance() { scaled += Engine.FrameStep * scale; unscaled += Engine.FrameStep; }
        internal static void BeginFixed() { fixedT += fixedDeltaTime; inFixed = true; }
        internal static void EndFixed() { inFixed = false; }
        internal static void Reset() { scaled = unscaled = fixedT = levelLoadTime = 0; scale = 1f; inFixed = false; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogWarning(object message) => Engine.Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Engine.LogException(e);
        /// <summary>
        /// Nothing is drawn in this stub and every argument is ignored, unlike Unity, which shows
        /// the ray as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wrestling-game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The URL is only printed in this stub, unlike Unity, which hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL: " + url);
        /// <summary>
        /// Here quitting only prints a line, saves PlayerPrefs and sets Engine.QuitRequested. This
        /// method does not end the process itself, unlike Unity, where Quit shuts the player down.
        /// </summary>
        public static void Quit()
        {
            Engine.Out.WriteLine("Application.Quit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
        [Obsolete] public static string loadedLevelName => Engine.ActiveSceneName;
        [Obsolete] public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestScene(name);
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>PlayerPrefs kept in a file, "PlayerPrefs.txt" under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void Save()
        {
            var lines = Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t"
                + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(FilePath, lines);
        }
        /// <summary>Every key with its value, for the host's `prefs` command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Entries() => Values.OrderBy(kv => kv.Key).ToList();
        /// <summary>Drops what is held in memory so that the next read comes from the file.</summary>
        public static void Reload() { values = null; }
    }

    /// <summary>Resources.Load returns what the host registered under that path, else null.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => assets[path] = asset;
        internal static void Clear() => assets.Clear();
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public int buildIndex => Array.IndexOf(Engine.BuildScenes, sceneName);
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneName);
        public static void LoadScene(int index) => Engine.RequestScene(Engine.BuildScenes[index]);
    }
}
