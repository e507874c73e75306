/*
 * Serializable parameters holding one current match id as a long.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetCurrentMatchResultsParams
    {
        public long matchId;
    }
}
