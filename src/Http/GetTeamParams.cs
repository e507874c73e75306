/*
 * Serializable parameters holding one team id as a long.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetTeamParams
    {
        public long teamId;
    }
}
