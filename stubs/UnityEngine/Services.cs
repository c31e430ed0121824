// Stand-in for the Unity engine's services (UnityEngine): PlayerPrefs kept in memory for the process,
// Random, Screen, Caching, Resources, and Debug and Application printing to standard output.
// Application.quitting lets the host end its run when the game quits.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// This seeds System.Random, so a given seed yields other numbers than Unity's own
        /// generator would, and the seeded tests depend on this stub's sequence.
        /// </summary>
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        /// <summary>
        /// fullscreen is ignored and the size changes at once, whereas Unity applies a new
        /// resolution only after the current frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitting?.Invoke();
        }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
