// Stand-in for UnityEngine.Screen, SystemInfo and Handheld facts (the Unity engine is not available here): plain values, size from Engine settings.
namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width => Engine.ScreenWidth;
        public static int height => Engine.ScreenHeight;
        public static float dpi { get; set; } = 420f;
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in Device";
        public static string deviceName => "stand-in";
        public static string deviceUniqueIdentifier => Engine.DeviceId;
        public static string operatingSystem => "Android OS 9 / API-28";
        public static int processorCount => 4;
        public static int processorFrequency => 2000;
        public static int systemMemorySize => 4096;
        public static int graphicsMemorySize => 1024;
        public static bool graphicsMultiThreaded => true;
    }
}
