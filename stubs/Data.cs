// Stand-in for UnityEngine's PlayerPrefs (in memory, saved to a plain text file the host names) and Resources
// (a table of assets the host fills), and the asset types ScriptableObject, Sprite and AudioClip.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_FilePath;

        // host: where Save writes; setting it loads the file when it exists.
        public static string FilePath
        {
            get => s_FilePath;
            set
            {
                s_FilePath = value;
                if (value == null || !File.Exists(value)) return;
                s_Values.Clear();
                foreach (var line in File.ReadAllLines(value))
                {
                    var parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[0]), text = Unescape(parts[2]);
                    s_Values[key] = parts[1] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
                                  : parts[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                }
            }
        }

        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static void DeleteAll() => s_Values.Clear();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => s_Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => s_Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => s_Values[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => s_Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => s_Values[key] = value ?? "";

        // One key a line: key<TAB>int|float|string<TAB>value (backslash, tab and line breaks escaped).
        public static void Save()
        {
            if (s_FilePath == null) return;
            File.WriteAllLines(s_FilePath, s_Values.Select(kv =>
                Escape(kv.Key) + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
                + Escape(Convert.ToString(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value, CultureInfo.InvariantCulture))));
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
    }

    public static class Resources
    {
        static readonly List<(string path, Object obj)> s_Table = new List<(string, Object)>();

        // host: registers an asset; a GameObject (and its hierarchy) becomes a prefab.
        public static void Add(string path, Object obj)
        {
            if (obj is GameObject go) Engine.Prefab(go);
            s_Table.Add((path, obj));
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance) =>
            s_Table.FirstOrDefault(e => e.path == path && systemTypeInstance.IsInstanceOfType(e.obj)).obj;
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = path.TrimEnd('/') + "/";
            return s_Table.Where(e => e.path.StartsWith(folder) && e.obj is T).Select(e => (T)e.obj).ToArray();
        }

        internal static void Clear() => s_Table.Clear();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            so.m_Name = "";
            return so;
        }
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { m_Name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { m_Name = name; }
    }
}
