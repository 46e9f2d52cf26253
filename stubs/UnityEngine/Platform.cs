// Stand-in for the Unity engine's player services: Application, Screen, Input, Time,
// PlayerPrefs (in memory) and Debug. The program that drives the engine (example/) sets the
// input, the window size and the frame step, and loads the level that LoadLevel asks for.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName { get; set; } = string.Empty;
        /// <summary>The level LoadLevel asked for, loaded once the current frame ends.</summary>
        public static string levelToLoad { get; set; }
        public static bool quitRequested { get; set; }

        public static void LoadLevel(string name) { levelToLoad = name; }

        public static void OpenURL(string url) { Debug.Log("open URL " + url); }

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("quit");
        }

        internal static void Log(string message) { logMessageReceived?.Invoke(message, string.Empty, LogType.Log); }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message?.ToString()); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static bool held, wasHeld;

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        /// <summary>The key pressed on this frame, if any.</summary>
        public static KeyCode keyPressed { get; set; }

        public static int touchCount { get { return touches.Length; } }

        /// <summary>Sets whether the left button is held on this frame; the last frame's state
        /// gives the press and the release.</summary>
        public static void SetMouseButton(bool down)
        {
            wasHeld = held;
            held = down;
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }

        public static bool GetMouseButton(int button) { return button == 0 && held; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return key == keyPressed; }
    }

    public static class Time
    {
        public static float deltaTime { get; set; } = 0.02f;
    }

    /// <summary>Player preferences, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value) { prefs[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value) { prefs[key] = value; }
    }
}

// Rater names this namespace and uses nothing in it; a namespace needs one type to exist.
namespace UnityEngine.SocialPlatforms
{
    internal static class Namespace
    {
    }
}
