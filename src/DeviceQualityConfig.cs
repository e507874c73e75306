/*
 * Asset that lists named quality settings per device model, from which GetConf picks the entry for
 * the running device.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
    public class DeviceQualityConfig : ScriptableObject
    {
        [Serializable]
        public class Conf
        {
            public string confName;
            public List<string> deviceModels;
            public float resolutionMultiplier = 1f;
            
            public QualityManager.QualityLevel qualityLevel;
            public bool target30fps;
        }

        public List<Conf> config;

        /// <summary>
        /// The first entry whose model list holds an exact, case-sensitive match for
        /// SystemInfo.deviceModel wins; returns null when none matches.
        /// </summary>
        public Conf GetConf()
        {
            foreach (var deviceConf in config)
            {
                foreach (var deviceModel in deviceConf.deviceModels)
                {
                    if (deviceModel.Equals(SystemInfo.deviceModel))
                        return deviceConf;
                }
            }

            //There is no conf for given Device Model
            return null;
        }
    }
}
