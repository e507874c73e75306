/*
 * Serializable parameters carrying an array of string ids.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetFacebookFriendsParams
    {
        public string[] fbIds;
    }
}
