/*
 * Serializable parameters naming a user by long id, plus a token.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct DemoteUserParams
    {
        public long userId;
        public string token;
    }
}
