// Stand-in for the engine's platform services: saved settings (PlayerPrefs, kept in a file), the
// player log, random numbers, colours, vectors, JSON, audio state and the phone's device calls.
// The phone's own actions (vibrate, open a link, quit) print one line each instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>Kept in the file that PLAYER_PREFS_FILE names, else PlayerPrefs.txt beside the program.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until PlayerPrefs.Save is called or the app quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Written to the player log: PLAYER_LOG_FILE, else Player.log beside the program.</summary>
    public static class Debug
    {
        static StreamWriter log;

        public static void Log(object message)
        {
            if (log == null)
                log = new StreamWriter(Environment.GetEnvironmentVariable("PLAYER_LOG_FILE") ?? Path.Combine(AppContext.BaseDirectory, "Player.log")) { AutoFlush = true };
            log.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Log(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>max is excluded; an empty range gives min.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static int RandomRange(int min, int max)
        {
            return Range(min, max);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class ColorUtility
    {
        /// <summary>"#RRGGBB" gives that colour, opaque.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            // Only "#RRGGBB" parses in this stub; Unity also accepts three-, four- and eight-digit
            // forms and colour names such as "red".
            if (htmlString.Length != 7 || htmlString[0] != '#' || !int.TryParse(htmlString.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out int rgb))
                return false;
            color = new Color((rgb >> 16) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f, 1);
            return true;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Sprite : Object
    {
    }

    /// <summary>Keeps its state; no sound.</summary>
    public class AudioSource : Component
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // Public fields and public properties are filled here, and private fields marked
            // SerializeField stay empty; Unity's JsonUtility fills public and SerializeField
            // fields but not properties.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool multiTouchEnabled;

        /// <summary>True while the host holds the key.</summary>
        public static bool GetKey(KeyCode key)
        {
            return Engine.heldKey == key;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("(the phone vibrates)");
        }
    }

    public static class Application
    {
        /// <summary>STREAMING_ASSETS_PATH, else StreamingAssets beside the program.</summary>
        public static string streamingAssetsPath => Environment.GetEnvironmentVariable("STREAMING_ASSETS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void OpenURL(string url)
        {
            Console.WriteLine("(opens the link " + url + ")");
        }

        public static void Quit()
        {
            Console.WriteLine("(the app quits)");
            Engine.quitRequested = true;
        }
    }
}
