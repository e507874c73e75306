/*
 * Serializable parameters holding one archived match id as a long.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetArchivedMatchParams
    {
        public long matchId;
    }
}
