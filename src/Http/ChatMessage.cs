using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Zalvevex.Common;

namespace Zalvevex.Http
{
    /// <summary>
    /// A team chat message. SentAt comes from the server as a UTC string; a message sent from this
    /// device gets a local time string instead. Both read back as local time.
    /// </summary>
    [Serializable]
    public class ChatMessage
    {
        private static readonly Regex _tags = new Regex("<[^>]*>");

        public string Body { get; set; }
        public long UserId { get; set; }
        public string UserName { get; set; }
        public MessageType Type { get; set; }
        public string SentAt { get; set; }

        public bool IsSending { get; set; }
        public bool SendingFailed { get; set; }

        /// <summary>
        /// The body without rich text tags, so a player cannot style the chat.
        /// </summary>
        public string StrippedBody
        {
            get { return Body == null ? string.Empty : _tags.Replace(Body, string.Empty); }
        }

        public DateTime SentAtParsed
        {
            get
            {
                DateTime sentAt;
                if (string.IsNullOrEmpty(SentAt))
                    return DateTime.MinValue;
                if (DateTime.TryParse(SentAt, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out sentAt) ||
                    DateTime.TryParse(SentAt, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out sentAt))
                    return sentAt;
                return DateTime.MinValue;
            }
        }

        public static ChatMessage CreateMyMessage(string body)
        {
            return new ChatMessage
            {
                Body = body,
                UserId = Manager<UserManager>.Instance.UserId,
                UserName = Manager<UserManager>.Instance.UserName,
                Type = MessageType.UserMessage,
                SentAt = UnbiasedTime.Instance.Now().ToString("o", CultureInfo.InvariantCulture),
                IsSending = true
            };
        }
    }
}
