// Stand-in for the Unity engine (UnityEngine.Debug): messages go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool quiet = Environment.GetEnvironmentVariable("UNITY_LOG") != "1";
        public static void Log(object message) { if (!quiet) Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}
