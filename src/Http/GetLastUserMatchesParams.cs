/*
 * Serializable parameters: a long user id and a match count.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetLastUserMatchesParams
    {
        public long userId;
        public int count;
    }
}
