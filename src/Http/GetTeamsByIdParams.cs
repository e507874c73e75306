/*
 * Serializable parameters carrying an array of long team ids.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetTeamsByIdParams
    {
        public long[] teamIds;
    }
}
