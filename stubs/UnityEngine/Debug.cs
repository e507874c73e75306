// Stand-in for UnityEngine.Debug (the Unity engine is not available here): log lines go to the console; exceptions are also kept in Engine.Exceptions.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool Enabled { get; set; } = true;
        public static bool isDebugBuild { get; set; }

        static void Write(string prefix, object message)
        {
            if (Enabled) Console.WriteLine(prefix + (message ?? "Null"));
        }

        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogWarning(object message, Object context) => Write("[Warning] ", message);
        public static void LogError(object message) => Write("[Error] ", message);
        public static void LogError(object message, Object context) => Write("[Error] ", message);
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            Engine.Exceptions.Add(exception);
            Write("[Exception] ", exception);
        }
        public static void Assert(bool condition) { if (!condition) Write("[Assert] ", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("[Assert] ", message); }
        /// <summary>
        /// Draw calls do nothing here; in the Unity editor they draw in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }
}
