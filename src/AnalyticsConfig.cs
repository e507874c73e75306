using System;

namespace Zalvevex
{
    /// <summary>
    /// Serializable settings object with a single boolean, roundEndEnabled.
    /// </summary>
    [Serializable]
    public class AnalyticsConfig
    {
        public bool roundEndEnabled;        
    }
}
