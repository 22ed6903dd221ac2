// Stand-in for Unity's API (UnityEngine.PlayerPrefs): typed keys kept in memory and written by
// Save (and on quit) to PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // A value is stored with its kind in front: "s:" string, "i:" int, "f:" float.
        static Dictionary<string, string> s_Values = new Dictionary<string, string>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Reset()
        {
            s_Values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        public static void Save()
        {
            // Save does nothing when Application.persistentDataPath is empty. Unity keeps
            // preferences in its own platform store and does not depend on that path.
            if (!string.IsNullOrEmpty(Application.persistentDataPath))
                File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values));
        }

        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static void DeleteKey(string key) => s_Values.Remove(key);

        public static void SetString(string key, string value) => s_Values[key] = "s:" + value;
        public static void SetInt(string key, int value) => s_Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => s_Values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture);

        static string Get(string key, char kind) => s_Values.TryGetValue(key, out var v) && v[0] == kind ? v.Substring(2) : null;

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { var v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
    }
}
