// Part of the stand-in for the engine (see shared/ENGINE.md): Application (scenes, paths, URLs), Debug,
// QualitySettings and Random.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".toycars-standin");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string loadedLevelName { get { return Engine.s_LoadedLevelName; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index), null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            return Engine.RequestLoad(name, op) ? op : null;
        }

        /// <summary>
        /// Prints the URL to standard output instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }

    /// <summary>
    /// Warnings and errors print to standard output exactly like Log, unlike Unity, which marks
    /// them as warnings and errors in its console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message ?? "Null"); }
        public static void LogWarning(object message) { Console.Out.WriteLine(message ?? "Null"); }
        public static void LogError(object message) { Console.Out.WriteLine(message ?? "Null"); }
    }

    public static class QualitySettings
    {
        internal const int DefaultLevel = 3;
        internal static int s_Level = DefaultLevel;
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Math.Clamp(index, 0, names.Length - 1); }
    }

    public static class Random
    {
        internal static System.Random s_Random = new System.Random();
        public static void InitState(int seed) { s_Random = new System.Random(seed); }
        public static float value { get { return (float)s_Random.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * (float)s_Random.NextDouble(); }
    }
}
