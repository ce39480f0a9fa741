// Stand-in for the Unity engine: math and color values, Debug, Application, SystemInfo, Resources, audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Rect
    {
        public float width, height;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public enum SystemLanguage { English = 10, French = 14, Japanese = 22, Korean = 23, Thai = 36, ChineseSimplified = 40, ChineseTraditional = 41 }

    public enum TouchScreenKeyboardType { NamePhonePad = 6 }

    /// <summary>Keeps every logged line in Logs; prints them in a development build.</summary>
    public static class Debug
    {
        public static List<string> Logs { get; } = new List<string>();
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception exception) => Write("Exception: " + exception);

        private static void Write(string line)
        {
            Logs.Add(line);
            // Unity writes each logged message to its log in any build; this stub keeps every line
            // in Logs and prints it to the console only when isDebugBuild is set.
            if (isDebugBuild) Console.WriteLine(line);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "quarenex");
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// Always false in this stub, while Unity gives true when the game runs inside the editor.
        /// </summary>
        public static bool isEditor => false;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>Every URL passed to OpenURL, in order.</summary>
        public static List<string> OpenedUrls { get; } = new List<string>();

        /// <summary>
        /// Unity opens the URL in the device's browser; this stub only records it in OpenedUrls and
        /// logs it.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>Sends OnApplicationQuit to every behaviour.</summary>
        public static void Quit() => Engine.Broadcast("OnApplicationQuit");
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        /// <summary>
        /// Unity reads an identifier from the device; this stub hashes the machine and user names
        /// instead, so the value stays the same for one user on one machine.
        /// </summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }

    public static class WWW
    {
        /// <summary>Percent-encodes, with '+' for a space as Unity does.</summary>
        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
    }

    public static class Resources
    {
        /// <summary>A blank asset carrying that name.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        private static AudioSource _music;
        private bool _playing, _paused;

        /// <summary>Clip name of the last looping source played, while it plays; else null.</summary>
        public static string CurrentMusic => _music != null && _music.isPlaying ? _music.clip?.name : null;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        /// <summary>A clip played once ends at once (blank clips have no length).</summary>
        public bool isPlaying => _playing && !_paused && loop && isActiveAndEnabled;

        public void Play()
        {
            _playing = clip != null;
            _paused = false;
            if (loop) _music = this;
        }

        public void Pause() => _paused = true;
        public void UnPause() => _paused = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
