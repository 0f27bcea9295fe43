// Stand-in for the engine's static services (Debug, Time, Application, Screen, Input, PlayerPrefs,
// JsonUtility): logs go to standard output, PlayerPrefs and the saves live in a settable folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class Time
    {
        /// <summary>The frame's time, scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub, unlike Unity, where Screen.width and height report
        /// the real window or display size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "idle-game");

        public static int targetFrameRate;

        /// <summary>The folder of the saves and PlayerPrefs; created when first asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity's persistentDataPath has no setter; here setting it also drops the loaded
            // PlayerPrefs, so the next read loads that folder's file.
            set
            {
                dataPath = value;
                PlayerPrefs.Reload();
            }
        }
    }

    /// <summary>Integer preferences, written to a file in persistentDataPath on every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        internal static void Reload()
        {
            prefs = null;
        }

        static void Write()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Writes the file on every change, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Write();
        }
    }

    /// <summary>Public fields to and from JSON; bad text throws ArgumentException.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }
}
