namespace Zalvevex.Common
{
    /// <summary>
    /// Names of the analytics events the shared code logs.
    /// </summary>
    public static class CommonEvents
    {
        public const string BOOT_STARTED = "boot_started";
        public const string BOOT_DONE = "boot_done";
        public const string OS_VERSION = "os_version";
        public const string DEVICE_SPECS = "device_specs";
    }
}
