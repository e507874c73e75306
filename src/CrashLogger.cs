/*
 * Starts crash reporting in Awake, tagging reports with the application version.
 */
using UnityEngine;
using UnityEngine.CrashLog;

public class CrashLogger : MonoBehaviour {
    
    void Awake() {
        CrashReporting.Init("YOUR_CRASH_REPORTING_PROJECT_ID", Application.version, "User01");
    }
}
