// Stand-in for the Unity engine: the player's platform (application, screen, saved settings),
// resources read from the Resources folder beside the build, audio on the engine's clock,
// and analytics that print what they would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public enum SystemLanguage { German, Russian, English, Unknown }

    public static class Application
    {
        /// <summary>
        /// Always false here, whereas Unity reports true when running in the editor.
        /// </summary>
        public static bool isEditor => false;

        public static string identifier => "com.example.toddlers";

        public static SystemLanguage systemLanguage => CultureInfo.CurrentCulture.TwoLetterISOLanguageName switch
        {
            "de" => SystemLanguage.German,
            "ru" => SystemLanguage.Russian,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };

        /// <summary>
        /// Only prints the URL; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static Resolution currentResolution => new Resolution { width = Engine.width, height = Engine.height };
    }

    public class Canvas : Behaviour
    {
        public Rect pixelRect => new Rect(0, 0, Engine.width, Engine.height);
    }

    public static class PlayerPrefs
    {
        private static string file => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Read();
            all[key] = value;
            File.WriteAllLines(file, all.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Resources/path.png as a Sprite, Resources/path.wav as an AudioClip; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + (typeof(T) == typeof(AudioClip) ? ".wav" : ".png"));
            if (!File.Exists(file)) return null;
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            byte[] wav = File.ReadAllBytes(file);
            return new AudioClip { name = path, length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) } as T;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private double playedAt = double.NaN;

        public bool isPlaying => clip != null && Engine.time - playedAt < clip.length;

        public float time => isPlaying ? (float)(Engine.time - playedAt) : 0;

        public void Play()
        {
            playedAt = Engine.time;
            Console.WriteLine("Play " + clip?.name);
        }

        public void Stop() => playedAt = double.NaN;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Only prints the trigger and changes no animator state, unlike Unity.
        /// </summary>
        public void SetTrigger(string name) => Console.WriteLine("Animator " + gameObject.name + " trigger " + name);
    }

    public class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Console.WriteLine("Analytics " + customEventName);

        public static void FlushEvents() => Console.WriteLine("Analytics flush");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
