// Stand-in for the Unity engine: Time, Application, Input, Screen and PlayerPrefs (values the host or a test sets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        public static float unscaledTime { get; private set; }

        public static int frameCount { get; private set; }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            // Every frame lasts exactly frameTime here, while Unity measures the real frame time
            // and caps deltaTime at maximumDeltaTime.
            deltaTime = frameTime * timeScale;
            unscaledTime += frameTime;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Android unless the host or a test says otherwise, so iOS-only branches stay off.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "Assembly-CSharp-data");

        public static string loadedLevelName = "";

        public static event Action<string, string, LogType> logMessageReceived;

        public static bool isEditor
        {
            // Fixed at false, while Unity gives true when playing inside the Editor.
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return StandIn.RequestScene(name);
        }

        public static void OpenURL(string url)
        {
            // Only logs the address, while Unity asks the system to open it.
            Debug.Log("Application.OpenURL " + url);
        }

    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields that the host or a test sets, while in Unity these are read-only properties
        /// of the real screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>
    /// Mouse and touch state: the host or a test presses a button for the next frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;
        private static HashSet<int> s_Down = new HashSet<int>();

        public static bool GetMouseButtonDown(int button)
        {
            return s_Down.Contains(button);
        }

        /// <summary>
        /// Stand-in only: the button goes down at this position for the next frame.
        /// </summary>
        public static void StandInPress(int button, Vector3 position)
        {
            mousePosition = position;
            s_Down.Add(button);
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Reset()
        {
            s_Down.Clear();
            touchCount = 0;
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;
        private static string s_Path;

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_Values == null || s_Path != path)
                {
                    s_Path = path;
                    s_Values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        internal static void Reload()
        {
            s_Values = null;
        }

        private static string Get(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Writes the file on every Set, while Unity keeps changes in memory until Save or a
            // normal quit.
            Save();
        }

        public static void Save()
        {
            string json = JsonSerializer.Serialize(Values);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(s_Path, json);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(Get(key, null), out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return float.TryParse(Get(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

    }
}
