// Stand-in for Unity's static services: Application, Resources, PlayerPrefs, Time, Debug, SystemInfo, Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Application
    {
        /// <summary>
        /// Mimics Unity's static services on top of Engine. Scene loads are queued for its next
        /// frame, Resources finds only assets registered with it, and PlayerPrefs keeps its data in
        /// a JSON file named at reset.
        /// </summary>
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static bool runInBackground { get; set; }

        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), false); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(Engine.SceneIndex(name), true); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object o;
            return Engine.assets.TryGetValue(path, out o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data = new Dictionary<string, string>();
        static string file;

        internal static void Read(string path)
        {
            file = path;
            data = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        public static void Save()
        {
            // Nothing is written unless Reset named a file, whereas Unity keeps the prefs on the
            // device.
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(data));
            }
        }

        public static bool HasKey(string key) { return data.ContainsKey(key); }
        public static void SetInt(string key, int value) { data[key] = "i" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { data[key] = "s" + value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            return data.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return data.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1280 by 720 here, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
