// Stand-in for Unity's device side (UnityEngine, UnityEngine.Audio): the log, the URL opener,
// audio and the Android share bridge print what they would do on standard output; PlayerPrefs
// persist as JSON in prefs.json in the data folder; the Inspector attributes mark nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;
        static string File { get { return Path.Combine(Engine.dataFolder, "prefs.json"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                return prefs = prefs ?? (System.IO.File.Exists(File)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                    : new Dictionary<string, string>());
            }
        }

        /// <summary>
        /// Each Set writes the file at once. Unity keeps changes in memory until PlayerPrefs.Save
        /// or quitting.
        /// </summary>
        static void Set(string key, string value)
        {
            if (value == null) Prefs.Remove(key); else Prefs[key] = value;
            Directory.CreateDirectory(Engine.dataFolder);
            var options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs, options));
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue; }
        public static string GetString(string key) { return HasKey(key) ? Prefs[key] : ""; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteKey(string key) { Set(key, null); }
    }

    public class WWW
    {
        /// <summary>Escapes as a URL's query needs: a space becomes '+', other reserved characters %XX.</summary>
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;

        public void Play() { Console.WriteLine("Sound: " + clip + " (volume " + volume + ", pitch " + pitch + ")"); }
    }

    /// <summary>A Java object of the Android bridge: it keeps the calls made on it and shows them.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : "");
        }

        /// <summary>
        /// This stub returns the object itself, whatever T is, and only records the call, unlike
        /// Unity, which returns the Java method's result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity") Console.WriteLine("Android: startActivity " + args[0]);
            else calls.Add("." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString() { return className + string.Concat(calls); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, string> constants = new Dictionary<string, string>
        {
            { "ACTION_SEND", "android.intent.action.SEND" }, { "EXTRA_TEXT", "android.intent.extra.TEXT" },
        };

        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(constants.TryGetValue(fieldName, out string value) ? value : (object)new AndroidJavaObject(className + "." + fieldName));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Declared only, so that the namespace exists.</summary>
    public class AudioMixer { }
}
