// Stand-in for the Unity engine: stored preferences, JSON, log, application, audio (no sound device).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>Handed on to Newtonsoft.Json, which writes and reads the public fields.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>The platform played; the host may set it.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>The last address opened; there is no store here.</summary>
        public static string openedURL { get; internal set; }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("[open url] " + url);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>A blank placeholder clip: only its name.</summary>
    public class AudioClip : Object { }

    /// <summary>No sound device: records the name of each clip played.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
    }
}
