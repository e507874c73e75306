// Stand-in for UnityEngine.Screen, SystemInfo and Handheld facts (the Unity engine is not available here): plain values; the device's model, operating system, processor, memory and screen size from Engine settings.
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width => Engine.ScreenWidth;
        public static int height => Engine.ScreenHeight;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static string deviceModel => Engine.DeviceModel;
        public static string deviceName => "stand-in";
        public static string deviceUniqueIdentifier => Engine.DeviceId;
        public static string operatingSystem => Engine.OperatingSystem;
        public static int processorCount => Engine.ProcessorCount;
        public static int processorFrequency => Engine.ProcessorFrequency;
        public static int systemMemorySize => Engine.SystemMemorySize;
        public static int graphicsMemorySize => 1024;
        public static bool graphicsMultiThreaded => true;
    }
}
