/*
 * Sends device details to analytics once, at initialization. The OS version goes out as its own
 * event; then memory sizes, processor count and frequency, bucketed into coarse text ranges, go
 * out with the multithreaded-render flag as one specs event. Bucketing keeps the reported values
 * to a small set of strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
    public class DeviceSpecsManager : Common.Manager<DeviceSpecsManager>
    {
        /// <summary>
        /// Map of keys to buckets, sent as the DEVICE_SPECS event parameters; the keys are sent
        /// exactly as spelled here.
        /// </summary>
        protected Dictionary<string, object> _deviceSpecs;
        
        [SerializeField]
        protected float _fpsUpdateInterval = 0.5f;

        [SerializeField]
        protected float _fpsSendInterval = 10;
        
        protected override void Initialize()
        {
                _deviceSpecs = new Dictionary<string, object>();
                ReportDetailedInfo();
        }

        protected void ReportDetailedInfo()
        {
            Common.Manager<Common.AnalyticsManager>.Instance.LogEvent(Common.CommonEvents.OS_VERSION, "deviceSystem", SystemInfo.operatingSystem);
            _deviceSpecs["graphicsMemory"] = MemoryTier(SystemInfo.graphicsMemorySize);
            _deviceSpecs["systemMemory"] = MemoryTier(SystemInfo.systemMemorySize);
            _deviceSpecs["proccesorCount"] = ProcessorCount(SystemInfo.processorCount);
            _deviceSpecs["multiThreadRender"] = SystemInfo.graphicsMultiThreaded.ToString();
            _deviceSpecs["processorFrequency"] = ProcessorFrequency(SystemInfo.processorFrequency);
            Common.Manager<Common.AnalyticsManager>.Instance.LogEvent(Common.CommonEvents.DEVICE_SPECS, _deviceSpecs);
        }

        /// <summary>
        /// Takes sizes in megabytes as SystemInfo reports them; 3000 maps to "&gt; 2048", and 0 or
        /// a negative value maps to "&lt;256".
        /// </summary>
        protected string MemoryTier(int memory)
        {
            var result = "none";
            if (memory <= 256)
                result = "<256";
            else if (memory > 256 && memory <= 512)
                result = " <= 512";
            else if (memory > 512 && memory <= 1024)
                result = "<= 1024";
            else if (memory > 1024 && memory <= 2048)
                result = "<= 2048";
            else if (memory > 2048)
                result = "> 2048";
            
            return result;
        }

        /// <summary>
        /// Zero or negative counts stay "none"; 5 and above share "&gt;= 5".
        /// </summary>
        protected string ProcessorCount(int cores)
        {
            var result = "none";
            if (cores == 1)
                result = "1";
            else if (cores == 2)
                result = "2";
            else if (cores == 3)
                result = "3";
            else if (cores == 4)
                result = "4";
            else if (cores >= 5)
                result = ">= 5";
            
            return result;
        }

        /// <summary>
        /// Takes a value in MHz; 0 lands in "&lt;= 1000" and 1800 in "&lt;= 2000".
        /// </summary>
        protected string ProcessorFrequency(int freq)
        {
            var result = "none";
            if (freq <= 1000)
                result = "<= 1000";
            else if (freq > 1000 && freq <= 1500)
                result = "<= 1500";
            else if (freq > 1500 && freq <= 2000)
                result = "<= 2000";
            else if (freq > 2000 && freq <= 2500)
                result = "<= 2500";
            else if (freq > 2500)
                result = "> 2500";
            
            return result;
        }
    }
}
