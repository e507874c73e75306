/*
 * Serializable parameters: a long channel id and a day count.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct GetMessageByDaysParams
    {
        public long channelId;
        public int days;
    }
}
