/*
 * Serializable parameters: channel id, message count and newerThan as a string.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetMessagesByCountParams
    {
        public long channelId;
        public int count;
        public string newerThan;
    }
}
