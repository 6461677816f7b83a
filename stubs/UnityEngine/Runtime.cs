// Stand-in for Unity's runtime services, value types, audio, physics and assets (not Unity's
// code): what the player would hear or see outside the screen is printed through Engine.Print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Always false in this stub; Unity reports true when the game runs inside the editor.
        /// </summary>
        public static bool isEditor => false;

        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "microwave-data")).FullName;

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Russian, Ukrainian and English are recognised here and every other culture
                // gives Unknown, whereas Unity detects many more languages.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string url) => Engine.Print("[URL] " + url);

        /// <summary>
        /// Only prints the mode. Unity shows the permission request and returns an AsyncOperation,
        /// which this void stub does not.
        /// </summary>
        public static void RequestUserAuthorization(UserAuthorization mode) => Engine.Print("[Permission] " + mode);

        public static void Quit()
        {
            Engine.Print("[Quit]");
            // Only sets a flag for the host, while Unity's Quit ends the player.
            Engine.QuitRequested = true;
        }
    }

    public enum SystemLanguage { English, Russian, Ukrainian, Unknown }
    public enum UserAuthorization { WebCam, Microphone }
    public enum KeyCode { Escape }
    public enum ForceMode2D { Force, Impulse }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[Log] " + message);
        public static void LogWarning(object message) => Engine.Print("[Warning] " + message);
        public static void LogError(object message) => Engine.Print("[Error] " + message);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.KeyUp(key);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>Kept for the run only.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Unlike Unity's Vector3.Lerp, t is not clamped, so t = 2 goes past b.
        /// </summary>
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x * (1 - t) + b.x * t, a.y * (1 - t) + b.y * t, a.z * (1 - t) + b.z * t);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r * (1 - t) + b.r * t, a.g * (1 - t) + b.g * t, a.b * (1 - t) + b.b * t, a.a * (1 - t) + b.a * t);
        }
    }

    public class RectOffset
    {
        public int top;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Sprite : Object { }

    public class Collision { }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        double endsAt = -1;

        public bool isPlaying => loop ? endsAt >= 0 : Engine.realTime < endsAt;

        public void Play()
        {
            endsAt = Engine.realTime + clip.length;
            Engine.Print("[Sound] play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Engine.Print("[Sound] stop " + clip.name);
            endsAt = -1;
        }
    }

    public class AudioListener : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;

        /// <summary>
        /// Velocity changes at once, while Unity applies forces at the next physics step. Force
        /// mode here scales by Time.deltaTime.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            float scale = (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass;
            velocity = new Vector2(velocity.x + force.x * scale, velocity.y + force.y * scale);
        }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>A real RGBA PNG of the pixels; row 0 is the bottom, as in Unity.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        var c = pixels[y * width + x];
                        foreach (var v in new[] { c.r, c.g, c.b, c.a }) z.WriteByte((byte)Math.Round(Math.Clamp(v, 0, 1) * 255));
                    }
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            BigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
            data.CopyTo(chunk, 8);
            uint crc = ~0u;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(chunk, data.Length + 8, ~crc);
            png.Write(chunk);
        }

        static void BigEndian(byte[] buffer, int at, uint value)
        {
            for (int i = 0; i < 4; i++) buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }
    }

    /// <summary>The phone's Java bridge: each call is printed with its class, method and arguments.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public override string ToString() => args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        /// <summary>An object answer stands for the call's result; java.io.File's exists looks at the file.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            string call = this + "." + methodName + "(" + string.Join(", ", args) + ")";
            Engine.Print("[Java] " + call);
            if (className == "java.io.File" && methodName == "exists") return (T)(object)File.Exists((string)this.args[0]);
            // Nothing reaches Java. Apart from java.io.File's exists, a typed result is default
            // (false, 0, null), and an AndroidJavaObject result is a new proxy named after the
            // call.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call) : default;
        }

        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            // Gives the field's qualified name or a proxy named after it, where Unity reads the
            // Java static field.
            return (T)(typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(field));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public void CallStatic(string methodName, params object[] args) => Call<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
    }
}
