/*
 * Keeps analytics events in memory and echoes each one to the Unity log. Every LogEvent overload
 * ends in the dictionary form, which stores a LoggedEvent in Events. Birth year and gender are
 * only written to the log, never stored.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Game analytics: keeps every logged event with its parameters and writes it to the log;
    /// there is no analytics backend here.
    /// </summary>
    public class AnalyticsManager : Manager<AnalyticsManager>
    {
        public class LoggedEvent
        {
            public string name;
            public Dictionary<string, object> parameters;

            public override string ToString()
            {
                if (parameters == null || parameters.Count == 0)
                    return name;
                // Example: name "level_up" with {level: 3} gives "level_up {level: 3}", and each
                // value is shown through its ToString.
                return name + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value).ToArray()) + "}";
            }
        }

        readonly List<LoggedEvent> _events = new List<LoggedEvent>();

        public List<LoggedEvent> Events
        {
            get { return _events; }
        }

        public void LogEvent(string eventName)
        {
            LogEvent(eventName, new Dictionary<string, object>());
        }

        public void LogEvent(string eventName, string parameterName, object value)
        {
            // A null parameter name becomes the empty string, since a Dictionary key may not be
            // null.
            LogEvent(eventName, new Dictionary<string, object> { { parameterName ?? string.Empty, value } });
        }

        public void LogEvent(string eventName, Dictionary<string, object> parameters)
        {
            // The parameters are copied, so later changes to the caller's dictionary leave the
            // stored event as it was; null gives an empty set.
            var logged = new LoggedEvent
            {
                name = eventName,
                parameters = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters)
            };
            _events.Add(logged);
            Debug.Log("Analytics: " + logged);
        }

        public void SetBirthYear(int year)
        {
            Debug.Log("Analytics: birth year " + year);
        }

        public void SetGender(string gender)
        {
            Debug.Log("Analytics: gender " + gender);
        }
    }
}
