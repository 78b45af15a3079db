// Stand-in for Unity's engine: PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Unload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); Save(); }

        /// <summary>
        /// Writes the file on every set or delete, unlike Unity, which writes only on Save or at
        /// quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(GetString(key, null), out v) ? v : defaultValue;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
