using System;

namespace Zalvevex.Common
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// The largest whole unit of the span, e.g. "3d", "2h", "5m" or "10s".
        /// </summary>
        public static string ToFormattedString(this TimeSpan span)
        {
            if (span.TotalDays >= 1)
            {
                return (int)span.TotalDays + "d";
            }
            if (span.TotalHours >= 1)
            {
                return (int)span.TotalHours + "h";
            }
            if (span.TotalMinutes >= 1)
            {
                return (int)span.TotalMinutes + "m";
            }
            return Math.Max(0, (int)span.TotalSeconds) + "s";
        }
    }
}
