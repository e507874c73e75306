/*
 * Serializable list of available locations plus the id of the one used by default.
 */
using System.Collections.Generic;

namespace Zalvevex
{
    [System.Serializable]
    public class LocationConfig
    {
        public List<Location> locations;
        public string defaultLocationId;
    }
}
