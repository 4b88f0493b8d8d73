// Stand-in for Unity's engine: PlayerPrefs, kept in the file PlayerPrefs.prefs in the current working folder,
// so a restart of the program finds what was stored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps ints and strings in a dictionary read lazily from a tab-separated file in the current
    /// working folder, and reads it again when that folder changes; unlike Unity, it has no float
    /// keys.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static string s_loadedFrom;

        static string FilePath { get { return Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.prefs"); } }

        // Drops the in-memory copy; the next access reads the file again (as a restart would).
        internal static void Forget() { s_values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null && s_loadedFrom == FilePath)
                    return s_values;
                s_loadedFrom = FilePath;
                s_values = new Dictionary<string, object>();
                if (File.Exists(s_loadedFrom))
                    foreach (string line in File.ReadAllLines(s_loadedFrom))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3)
                            continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        if (p[0] == "i") s_values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else s_values[key] = v;
                    }
                return s_values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Each SetInt and SetString rewrites the whole file at once, where Unity writes its
            // preferences to disk on Save or when the application quits.
            Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : "s";
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }
    }
}
