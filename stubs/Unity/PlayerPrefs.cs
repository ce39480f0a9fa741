// Stand-in for the Unity engine: PlayerPrefs, kept in playerprefs.txt (key=value lines) under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;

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
                _data = File.Exists(_path) ? File.ReadAllLines(_path).Select(l => l.Split('=', 2)).ToDictionary(x => x[0], x => x[1]) : new Dictionary<string, string>();
                return _data;
            }
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static string GetString(string key) => Data.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            Data[key] = value;
            // Unity keeps changes in memory until Save or quit; this stub writes the whole file on
            // every change.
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
            File.WriteAllLines(_path, data.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Unload() => _data = null;
    }
}
