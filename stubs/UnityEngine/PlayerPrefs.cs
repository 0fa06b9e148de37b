// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): saved state kept in a JSON file whose
// path is the setting PLAYERPREFS_PATH (default: playerprefs.json in the working folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> store;
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";

        static Dictionary<string, JsonElement> Store
        {
            get
            {
                if (store == null)
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
                return store;
            }
        }
        /// <summary>Host side: forget what is in memory, so the next read comes from the file (a restart).</summary>
        public static void Reload() { store = null; }
        static void Set(string key, object v) { Store[key] = JsonSerializer.SerializeToElement(v); }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { Store.Remove(key); }
        public static void DeleteAll() { Store.Clear(); }
        public static void SetInt(string key, int v) { Set(key, v); }
        public static void SetFloat(string key, float v) { Set(key, v); }
        public static void SetString(string key, string v) { Set(key, v); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int d)
        {
            return Store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : d;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float d)
        {
            return Store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : d;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string d)
        {
            return Store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : d;
        }
        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(Store));
        }
    }
}
