// Stand-in for Unity's engine: Time, Random, Debug, Application, Screen, Caching and NetworkReachability.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        internal static int s_frame;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)s_time; } }
    }

    public static class Random
    {
        static System.Random s_rng = new System.Random();

        /// <summary>Seeds the generator (tests call it for repeatable rolls).</summary>
        public static void InitState(int seed) { s_rng = new System.Random(seed); }

        /// <summary>Integer range: max is exclusive (min when max &lt;= min).</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return s_rng.Next(min, max);
        }

        /// <summary>Float range: both ends inclusive.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)(s_rng.NextDouble() * (max - min));
        }
    }

    public static class Debug
    {
        /// <summary>Not Unity's: when false, Log/LogWarning print nothing (errors still print).</summary>
        public static bool printLogs = true;

        public static void Log(object message) { if (printLogs) Console.Error.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { if (printLogs) Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("[Exception] " + e); }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static string version { get { return "1.0.0"; } }

        /// <summary>Settable by tests (the phone's network state); EngineLoop.Reset puts it back to LAN.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The eSceneType name of the loaded scene.</summary>
        public static string loadedLevelName { get { return SceneManagement.SceneManager.SceneName(EngineLoop.s_sceneIndex); } }

        /// <summary>Not Unity's: the last address OpenURL was given.</summary>
        public static string lastOpenedURL;

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Caching
    {
        public static bool CleanCache() { return true; }
    }
}
