/*
 * Serializable parameters: channel id and message count, with no newerThan field.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetMessagesByCountNoDateParams
    {
        public long channelId;
        public int count;
    }
}
