// Stand-in of Unity's static services: Time, Input, Screen, Application, PlayerPrefs (kept in
// memory) and Debug (lines on the console).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        // A frame is 0.02 s of game time, times timeScale; timeScale lasts across scenes.
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape = 27, Home = 278 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
    }

    public enum ScreenOrientation { Unknown, LandscapeLeft = 3 }

    public static class Screen
    {
        public static ScreenOrientation orientation;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToLandscapeRight = true;
        public static bool autorotateToPortraitUpsideDown = true;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // The level is loaded at the end of the frame.
        public static void LoadLevel(string name) { Player.pendingLevel = name; }

        public static void Quit() { Player.quit = true; }

        public static void OpenURL(string url) { Debug.Log("open " + url); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }
}
