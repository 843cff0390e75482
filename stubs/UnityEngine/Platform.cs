// Stand-in for the Unity engine: the device and platform (Application, PlayerPrefs, SystemInfo, Screen, Handheld,
// AndroidJavaObject/AndroidJavaClass with no effect) and audio (AudioClip, AudioSource, AudioListener).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // Every Debug.Log/LogWarning/LogError (tests may listen for logged errors).
        public static event LogCallback logMessageReceived;

        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string version
        {
            // A fixed value; Unity returns the version set for the project.
            get { return "1.0"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        internal static void RaiseLog(string text, LogType type)
        {
            // The stack trace is always empty here, where Unity passes one.
            logMessageReceived?.Invoke(text, "", type);
        }
    }

    // Kept in memory, written to PlayerPrefs.json under persistentDataPath by Save() (and on FrameDriver.Quit, as Unity saves on quit).
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Unload()
        {
            values = null;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            Dictionary<string, string> v = Values;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(v));
        }
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }

    // A fixed stand-in device.
    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "StandIn Phone"; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Handheld; }
        }

        public static string operatingSystem
        {
            get { return "Android OS 9 / API-28"; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size; Unity reports the real screen or window in pixels.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Only logs the call; nothing vibrates.
            Debug.Log("Handheld.Vibrate");
        }
    }

    // No Java runtime here: objects are inert, static fields read as default.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
        }
    }

    public class AudioSource : Behaviour
    {
        private double playStart = -1;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }

        // Playing from Play() until Stop() or, unless looping, until the clip's length of simulated time has passed.
        public bool isPlaying
        {
            get { return playStart >= 0 && clip != null && (loop || Time.now < playStart + clip.length); }
        }

        public void Play()
        {
            playStart = Time.now;
        }

        public void Stop()
        {
            playStart = -1;
        }

        /// <summary>
        /// Ignores its arguments and plays nothing; Unity plays the clip once, scaled by
        /// volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }
}
