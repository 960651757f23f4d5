/*
 * Stand-in for the Unity engine, not the engine itself: time, input, logs, device settings,
 * preferences, resources and the components the scripts only set (sound, particles, animation,
 * rendering, UI), which keep their state and play nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Always 0.02 in this stub, while Unity's deltaTime is the measured length of each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// GetAxis returns these values at once, with no smoothing, unlike Unity's keyboard axes,
        /// which ramp toward the key's value and throw for an axis not defined in the input
        /// settings.
        /// </summary>
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The value the host set for the axis, 0 if none.
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum SystemLanguage { English, Portuguese, Spanish, Unknown }

    public static class Application
    {
        // From the current UI culture.
        public static SystemLanguage systemLanguage {
            get {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    // Set by the host.
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // The prefab the host registered under that name, or null.
        public static Object Load(string path) { return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public sealed class MeshRenderer : Behaviour { }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public sealed class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
