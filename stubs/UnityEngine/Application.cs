// Stand-in for the Unity engine (UnityEngine.Application, SystemInfo): the platform, language,
// scene loading through Engine, and URLs printed instead of opened.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, Android, IPhonePlayer }
    public enum SystemLanguage { English, Japanese, Vietnamese, Korean, ChineseSimplified, ChineseTraditional, Spanish, Chinese, Unknown }

    public static class Application
    {
        /// <summary>
        /// These are plain fields that the host may overwrite, while in Unity they are read-only.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate;
        public static string version = "1.0";
        public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? System.IO.Path.GetTempPath();
        /// <summary>Every URL the game asked to open, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static void OpenURL(string url) { openedUrls.Add(url); Console.WriteLine("[OpenURL] " + url); }
        /// <summary>
        /// Only the flag is set and the process keeps running, while a Unity player exits.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; Console.WriteLine("[Application.Quit]"); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadSceneAsync(name); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-" + Environment.MachineName;
        public static string deviceModel = "Host";
        public static string operatingSystem = "Android OS (stand-in)";
    }
}
