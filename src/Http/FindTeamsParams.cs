/*
 * Serializable team search parameters: a result count and a team name.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct FindTeamsParams
    {
        public int count;
        public string teamName;
    }
}
