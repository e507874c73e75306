// Stand-in for UnityEngine.RemoteSettings (the Unity engine is not available here): answers from
// a local settings file (Load) or from Values filled by the host; Updated fires on the next frame
// after Load or ForceUpdate. Nothing is fetched over the network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        public static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        static bool _updatePending;
        static Runner _runner;

        // Reads a flat JSON object of key: value into Values.
        public static void Load(string jsonPath)
        {
            Values.Clear();
            foreach (var property in JObject.Parse(File.ReadAllText(jsonPath)).Properties())
            {
                Values[property.Name] = ((JValue)property.Value).Value;
            }
            ForceUpdate();
        }

        public static void ForceUpdate()
        {
            _updatePending = true;
            if (_runner == null)
            {
                var host = new GameObject("RemoteSettings");
                Object.DontDestroyOnLoad(host);
                _runner = host.AddComponent<Runner>();
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            if (!Values.TryGetValue(key, out value) || value == null)
            {
                return defaultValue;
            }
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return defaultValue;
            }
        }

        // Fires Updated from the frame loop, as the real fetch answers on a later frame.
        class Runner : MonoBehaviour
        {
            void Update()
            {
                if (!_updatePending)
                {
                    return;
                }
                _updatePending = false;
                var handler = Updated;
                if (handler != null)
                {
                    handler();
                }
            }
        }
    }
}
