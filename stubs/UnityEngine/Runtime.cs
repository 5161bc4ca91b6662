// Stand-in for Unity's runtime services: Time, Application, Debug, PlayerPrefs (kept in a file under
// persistentDataPath), Resources (assets the host registered), Input (axes and buttons the host sets),
// SystemInfo, Screen, QualitySettings, RenderSettings and GUI.Label.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum SystemLanguage { Belarusian, English, Russian, Unknown }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(int index) => Host.RequestLevel(index);
        public static void LoadLevel(string name) => Host.RequestLevel(Host.SceneIndex(name));
        public static void Quit() => Host.QuitRequested = true;

        /// <summary>The folder named by GAME_DATA_PATH, else ~/.local/share/game-data.</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>Russian when LANG starts with "ru", else English.</summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;
    }

    public static class Debug
    {
        /// <summary>
        /// Every Set writes the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) =>
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        /// <summary>
        /// The DrawLine and DrawRay bodies are empty in this stub, so nothing is drawn, whereas
        /// Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, object> Values => values ?? Reload();

        internal static Dictionary<string, object> Reload()
        {
            values = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
                }
            return values;
        }

        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(kv =>
            (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.resources.TryGetValue(path, out var o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => Host.buttonsDown.Contains(buttonName);
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                var id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
                return id.Length > 0 ? id : Environment.MachineName;
            }
        }
        public static string deviceModel => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        public static string deviceName => Environment.MachineName;
        /// <summary>
        /// This stub always reports Desktop, whereas Unity reports the device the game runs on.
        /// </summary>
        public static DeviceType deviceType => DeviceType.Desktop;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub, whereas Unity reports the current window
        /// size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static float dpi => 0f;
    }

    public static class QualitySettings
    {
        internal static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; } = Color.white;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public static class GUI
    {
        public static int depth { get; set; }
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// This stub only records the text for the host and ignores the position and style, whereas
        /// Unity draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.LastLabel = text;
        public static void DrawTexture(Rect position, Texture image) => Host.LastTexture = (image, position, color, depth);
    }
}
