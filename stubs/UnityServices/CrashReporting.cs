// Stand-in for UnityEngine.CrashLog.CrashReporting (the Unity engine is not available here): Init
// sends nothing and keeps what it was given.
namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        public static string ProjectId { get; private set; }
        public static string Version { get; private set; }
        public static string UserId { get; private set; }

        public static void Init(string projectId, string version, string userId)
        {
            ProjectId = projectId;
            Version = version;
            UserId = userId;
        }
    }
}
