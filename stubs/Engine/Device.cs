// Stand-in for the engine's device and asset services: Application, SystemInfo, Handheld, AudioSource/AudioClip,
// Debug, PlayerPrefs (a json file), Resources (the output's Resources folder), TextAsset, BoxCollider2D.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string version
        {
            get { return Host.Version; }
        }

        /// <summary>
        /// Only writes a log line; Unity opens the address in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.Log("open url: " + url);
        }

        public static void Quit()
        {
            Host.Log("quit");
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Host.DeviceId; }
        }

        public static string deviceModel
        {
            get { return "Stand-in phone"; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Host.Log("vibrate");
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only logs the clip name and volume, and no sound plays; isPlaying then stays true until
        /// Stop, while Unity clears it when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Host.Log("music: " + clip?.name + " (volume " + volume.ToString(CultureInfo.InvariantCulture) + ")");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Host.Log("music stopped");
            }
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Host.Log("sound: " + clip?.name);
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            if (!Host.Quiet)
            {
                Host.Log("log: " + message);
            }
        }

        /// <summary>
        /// Logs at the plain level through Log, while Unity logs it as a warning.
        /// </summary>
        public static void LogWarning(object message)
        {
            Log(message);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // A text file comes back as a TextAsset; anything else (art, sound) as a blank of the asked type.
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new[] { ".csv", ".txt", ".json" })
                {
                    string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
                    }
                }
            }
            // A missing asset gives a new blank object of the asked type here, while Unity's
            // Resources.Load gives null.
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = path;
            return blank;
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, JsonElement> data;

        static string File()
        {
            return System.IO.Path.Combine(Host.DataFolder, "prefs.json");
        }

        static Dictionary<string, JsonElement> Data()
        {
            if (data == null)
            {
                data = System.IO.File.Exists(File())
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File()))
                    : new Dictionary<string, JsonElement>();
            }
            return data;
        }

        /// <summary>
        /// Every set writes the whole file at once, while Unity writes prefs to disk on Save or
        /// when the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Data()[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        static bool Get(string key, JsonValueKind kind, out JsonElement e)
        {
            return Data().TryGetValue(key, out e) && e.ValueKind == kind;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, JsonValueKind.Number, out JsonElement e) && e.TryGetInt32(out int v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, JsonValueKind.String, out JsonElement e) ? e.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Host.DataFolder);
            System.IO.File.WriteAllText(File(), JsonSerializer.Serialize(Data()));
        }
    }
}
