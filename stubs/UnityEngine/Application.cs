// Stand-in for UnityEngine.Application (the Unity engine is not available here): app facts read from Engine settings; OpenURL is logged.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static string persistentDataPath => Engine.PersistentDataPath;
        public static string version => Engine.Version;
        public static string identifier => Engine.Identifier;
        public static RuntimePlatform platform => Engine.Platform;
        public static SystemLanguage systemLanguage => Engine.Language;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Nothing is opened here; the URL is only logged and recorded in Engine.OpenedUrls.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("[OpenURL] " + url);
            Engine.OpenedUrls.Add(url);
        }

        public static void Quit() => Engine.Quit();
    }
}
