/*
 * Serializable team creation parameters: name, token, country and a privacy flag.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct CreateTeamParams
    {
        public string teamName;
        public string token;
        public string country;
        public bool isPrivate;
    }
}
