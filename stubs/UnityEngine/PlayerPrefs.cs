// Stand-in for the Unity engine's PlayerPrefs (not the engine): kept in memory, saved to a prefs file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        static bool s_loaded;

        // The host points this at its own file; the first read loads it.
        public static string FilePath { get; set; } = "PlayerPrefs.txt";

        static Dictionary<string, object> Values()
        {
            if (!s_loaded && File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    s_values[p[1]] = p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
                }
            }
            s_loaded = true;
            return s_values;
        }

        public static string GetString(string key, string defaultValue = "") => Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => Values().TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values()[key] = value;
        }

        public static void DeleteAll()
        {
            Values().Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values())
            {
                lines.Add(kv.Value is float f ? "f\t" + kv.Key + "\t" + f.ToString("R", CultureInfo.InvariantCulture) : "s\t" + kv.Key + "\t" + kv.Value);
            }
            // Unity keeps prefs in platform storage such as the registry or a plist; this writes a
            // text file at FilePath, one tab-separated type, key and value per line.
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reset()
        {
            s_values.Clear();
            s_loaded = false;
        }
    }
}
