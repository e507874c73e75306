/*
 * Serializable parameters holding only a proposal count.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetTeamProposalsParams
    {
        public int count;
    }
}
