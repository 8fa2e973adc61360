// Stand-in for UnityEngine.PlayerPrefs: values kept in memory and written on Save to a JSON file whose path is a setting.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> sValues;

        static Dictionary<string, object> Values { get { return sValues ?? (sValues = StandIn.Prefs.Read()); } }
        internal static void Forget() { sValues = null; }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { if (sValues != null) StandIn.Prefs.Write(sValues); }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>Where PlayerPrefs live: PLAYERPREFS_PATH, else playerprefs.json in the current directory.</summary>
    public static class Prefs
    {
        static string sPath;

        /// <summary>The file PlayerPrefs load from and save to; setting it forgets the values in memory (a restart).</summary>
        public static string Path
        {
            get { return sPath ?? System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? System.IO.Path.GetFullPath("playerprefs.json"); }
            set { sPath = value; PlayerPrefs.Forget(); }
        }

        class Stored
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }

        internal static Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(Path)) return values;
            Stored s = JsonSerializer.Deserialize<Stored>(File.ReadAllText(Path));
            foreach (var p in s.Int) values[p.Key] = p.Value;
            foreach (var p in s.Float) values[p.Key] = p.Value;
            foreach (var p in s.String) values[p.Key] = p.Value;
            return values;
        }

        internal static void Write(Dictionary<string, object> values)
        {
            var s = new Stored();
            foreach (var p in values)
                if (p.Value is int i) s.Int[p.Key] = i;
                else if (p.Value is float f) s.Float[p.Key] = f;
                else s.String[p.Key] = (string)p.Value;
            string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path, JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
