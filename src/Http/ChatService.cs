using System;
using System.Globalization;
using Zalvevex.Common;

namespace Zalvevex.Http
{
    /// <summary>
    /// The server's team chat calls; each goes to /ChatService/&lt;method&gt;. A team's channel id is
    /// its team id.
    /// </summary>
    public class ChatService : Manager<ChatService>
    {
        private const string Path = "/ChatService/";

        public void SendNew(long channelId, string message, RequestRunner.RequestFinishedHandler<ChatMessage> callback)
        {
            Run(
                "SendNew",
                new SendNewParams
                {
                    author = Manager<UserManager>.Instance.UserName,
                    userId = Manager<UserManager>.Instance.UserId,
                    message = message,
                    channelId = channelId
                },
                callback);
        }

        /// <summary>
        /// Up to count messages sent after newerThan, newest first. A local time is sent as UTC;
        /// any other time is taken as UTC already.
        /// </summary>
        public void GetMessagesByCount(long channelId, int count, DateTime newerThan, RequestRunner.RequestFinishedHandler<ChatMessage[]> callback)
        {
            DateTime utc = newerThan.Kind == DateTimeKind.Local ? newerThan.ToUniversalTime() : newerThan;
            Run(
                "GetMessagesByCount",
                new GetMessagesByCountParams
                {
                    channelId = channelId,
                    count = count,
                    newerThan = utc.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture)
                },
                callback);
        }

        private static void Run<T>(string method, object body, RequestRunner.RequestFinishedHandler<T> callback)
        {
            Manager<RequestRunner>.Instance.Post(Path + method, body, callback);
        }
    }
}
