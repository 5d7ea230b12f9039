// Stand-in for the engine's services: Time, Input, PlayerPrefs (kept in memory), SystemInfo,
// QualitySettings, Application and Debug (both print a line), KeyCode and CursorLockMode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, C, E, L, P, X, Escape, LeftShift }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>Reads the input that Engine sets for the next frame.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tapped; }
        public static float GetAxis(string axisName) { return Engine.axes.TryGetValue(axisName, out float v) ? v : 0; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class SystemInfo
    {
        /// <summary>In MB, read from this machine; the host's part may set it.</summary>
        public static int systemMemorySize { get; set; }
        /// <summary>In MB; 0 as on a machine without a graphics card. The host's part may set it.</summary>
        public static int graphicsMemorySize { get; set; }
        static SystemInfo() { ResetToMachine(); }
        internal static void ResetToMachine()
        {
            systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            graphicsMemorySize = 0;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { Console.WriteLine("Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
