// Stand-in for the Unity engine's PlayerPrefs: int and string keys kept in a plain text file, one
// "type<TAB>key<TAB>value" line each, so values survive between launches. The file's path is the
// PLAYERPREFS_PATH environment variable, by default PlayerPrefs.txt in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; }
        }

        static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        }

        static string Unescape(string text)
        {
            StringBuilder plain = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    plain.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i]);
                }
                else
                    plain.Append(text[i]);
            }
            return plain.ToString();
        }

        static Dictionary<string, object> Values
        {
            get
            {
                // The file is read once, on first use, and a later change to it or to
                // PLAYERPREFS_PATH is not loaded, while Save writes to whatever path the variable
                // names at that moment.
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(Path))
                        foreach (string line in File.ReadAllLines(Path))
                        {
                            string[] parts = line.Split('\t');
                            // Lines without exactly three tab-separated parts are skipped; Escape
                            // turns tabs in keys and values into "\t", which keeps that count at
                            // three.
                            if (parts.Length == 3)
                                values[Unescape(parts[1])] = parts[0] == "int" ? (object)int.Parse(parts[2]) : Unescape(parts[2]);
                        }
                }
                return values;
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
                lines.Add((pair.Value is int ? "int" : "string") + "\t" + Escape(pair.Key) + "\t" + Escape(pair.Value.ToString()));
            File.WriteAllLines(Path, lines);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static int GetInt(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static string GetString(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
        }

        // Every change is written at once, so nothing is lost when the program stops.
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }
    }
}
