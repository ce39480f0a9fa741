// Stand-in for the Unity engine: PlayerPrefs, kept in playerprefs.txt (key=value lines) under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Loaded on first use and again when persistentDataPath changes; written on every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _data;
        private static string _path;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        private static Dictionary<string, string> Data
        {
            get
            {
                if (_data != null && _path == FilePath) return _data;
                _path = FilePath;
                _data = new Dictionary<string, string>();
                if (File.Exists(_path))
                    foreach (var line in File.ReadAllLines(_path)) Parse(line);
                return _data;
            }
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static string GetString(string key) => Data.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            Data[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save()
        {
            var data = Data;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(_path, data.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));
        }

        internal static void Unload() => _data = null;

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\=");

        private static void Parse(string line)
        {
            var sb = new StringBuilder();
            string key = null;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\\' && i + 1 < line.Length)
                {
                    c = line[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else if (c == '=' && key == null)
                {
                    key = sb.ToString();
                    sb.Clear();
                }
                else sb.Append(c);
            }
            if (key != null) _data[key] = sb.ToString();
        }
    }
}
