// Stand-in for the Unity engine (PlayerPrefs, kept in prefs.txt in $GAME_PREFS_DIR or the working folder) - not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loaded from prefs.txt on first use; the file is rewritten on Save() and on every Set*/Delete*.
    /// One entry a line: type (i/f/s), TAB, key, TAB, value; backslash, tab and line breaks escaped.
    /// A value keeps its type: GetInt on a string entry gives the default, as in the engine.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("GAME_PREFS_DIR") is string d && d != "" ? d : Directory.GetCurrentDirectory(), "prefs.txt");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return prefs;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    prefs[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
                return prefs;
            }
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Prefs)
            {
                string type = kv.Value is int ? "i" : "s";
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value) { Prefs[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }
}
