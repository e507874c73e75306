/*
 * Keeps a team chat in memory. A timer started in Initialize polls the chat service every five
 * seconds while the game is in the main menu, and Send adds the user's own messages locally before
 * the server confirms them. Downloaded and sent messages are inserted at the front of one shared
 * list, so its first entry is treated as the newest. The events pass that same list to listeners,
 * and the persisted LastSentAt time decides when a download is reported through
 * NewMessagesDownloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using Zalvevex.Http;

namespace Zalvevex
{
    public class ChatManager : Manager<ChatManager>
    {
        #region Variables
        /// <summary>
        /// Storage key under which LastSentAt is persisted between sessions.
        /// </summary>
        public const string LAST_SENT_AT = "tbs.chat.lastsentat";
        public BetterEvent<List<ChatMessage>> NewMessagesDownloaded = new BetterEvent<List<ChatMessage>>(10);
        public BetterEvent<List<ChatMessage>> MessageSent = new BetterEvent<List<ChatMessage>>(10);
        public BetterEvent ChatMessagesShown = new BetterEvent(10);
        public BetterEvent MessagesDownloadedSuccessfully = new BetterEvent(10);

        /// <summary>
        /// Seconds before the first poll and between polls, passed to InvokeRepeating.
        /// </summary>
        public const float DownladMessagesInitialTime = 1;
        public const float DownloadMessagesInterval = 5f;
        public const int MessagesCount = 100;

        private List<ChatMessage> _cachedMessages;
        /// <summary>
        /// Timestamp passed to the service with each poll; it stays the default DateTime until a
        /// successful non-empty download.
        /// </summary>
        private DateTime _lastUpdateCheck;
        /// <summary>
        /// False until the first successful download; until then incoming messages are taken
        /// unfiltered.
        /// </summary>
        private bool _oldMessagesDownloaded;

        #endregion

        private GameStateService _gameStateUtil;

        public DateTime LastSentAt
        {
            get { return PersistentStorage.GetDate(LAST_SENT_AT); }
            set { PersistentStorage.SetDate(LAST_SENT_AT, value); }

        }

        public void Send(string message)
        {
            // Empty text, or a user who is not logged in or not in a team, is silently ignored.
            if (!string.IsNullOrEmpty(message) && Manager<UserManager>.Instance.IsLoggedIn && Manager<TeamManager>.Instance.UserInTeam)
            {
                ChatMessage newMessage = ChatMessage.CreateMyMessage(message);
                // The message is shown at once, and MessageSent fires twice: here while sending,
                // and again in the callback once IsSending, SentAt or SendingFailed are set.
                _cachedMessages.Insert(0, newMessage);
                LastSentAt = UnbiasedTime.Instance.Now();
                MessageSent.Invoke(_cachedMessages);
                Manager<ChatService>.Instance.SendNew(Manager<TeamManager>.Instance.CurrentTeamId, message, ((errorString, result) =>
                {
                    newMessage.IsSending = false;
                    if (string.IsNullOrEmpty(errorString))
                    {
                        // SentAt is stored as round-trip ISO 8601 text in the invariant culture.
                        newMessage.SentAt = UnbiasedTime.Instance.Now().ToString("o", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                        newMessage.SendingFailed = true;
                    MessageSent.Invoke(_cachedMessages);
                }));
            }
        }

        /// <summary>
        /// Empties the cache and resets the poll state, so the next download is handled like the
        /// first one.
        /// </summary>
        public void Clear()
        {
            _cachedMessages = new List<ChatMessage>();
            _lastUpdateCheck = new DateTime();
            _oldMessagesDownloaded = false;
        }

        public List<ChatMessage> Messages
        {
            get { return _cachedMessages; }
        }

        public bool OldMessagesDownloaded
        {
            get { return _oldMessagesDownloaded; }
        }

        public void SendChatMessagesShown()
        {
            ChatMessagesShown.Invoke();
        }


        [Zenject.Inject]
        private void Inject(GameStateService gameStateService)
        {
            _gameStateUtil = gameStateService;
        }

        #region Initializaiton
        protected override void Initialize()
        {
            base.Initialize();
            _lastUpdateCheck = new DateTime();
            _cachedMessages = new List<ChatMessage>();
            // Calls DownloadMessages by method name, so renaming that method stops polling.
            InvokeRepeating("DownloadMessages", DownladMessagesInitialTime, DownloadMessagesInterval);
        }

        #endregion

        #region Message Downloading

        private void DownloadMessages()
        {
            // Polls are skipped outside the main menu.
            if (_gameStateUtil.CurrentState != GameState.MainMenu)
                return;
            // Captured before the request is made, not when the reply arrives.
            DateTime queryTime = DateTime.UtcNow;
            if (Manager<UserManager>.Instance.IsLoggedIn && Manager<TeamManager>.Instance.UserInTeam)
            {
                Manager<ChatService>.Instance.GetMessagesByCount(Manager<TeamManager>.Instance.CurrentTeamId, MessagesCount, _lastUpdateCheck,
                    ((errorString, messages) =>
                    {
                        if (string.IsNullOrEmpty(errorString) && messages != null)
                        {
                            if (_oldMessagesDownloaded)
                            {
                                //first we filter out all messages from this user because otherwise we'd display the same message that we sent
                                messages = messages.Where(msg => msg.UserId != Manager<UserManager>.Instance.UserId &&
                                                                 (_cachedMessages.Count == 0 ||
                                                                  msg.SentAtParsed > _cachedMessages.First().SentAtParsed)).ToArray();

                                //this means there's a message from admin, that the team name changed,
                                //then we have to refresh users Team if he's in one
                                //and we have to relogin to update the name
                                if (messages.Any(msg => msg.Type == MessageType.SystemMessage) && Manager<TeamManager>.Instance.UserInTeam)
                                {
                                    // A system message naming the current user leads to a fresh
                                    // login; any other system message only refreshes the team.
                                    if (messages.Any(msg => msg.UserName == Manager<UserManager>.Instance.UserName) && Manager<TeamManager>.Instance.UserInTeam)
                                        Manager<UserManager>.Instance.Login();
                                    else
                                        Manager<TeamManager>.Instance.RefreshUserTeam();
                                }
                            }

                            // An empty reply leaves the check time and the cache unchanged.
                            if (messages.Length > 0)
                            {
                                // Drops the milliseconds, so 10:00:05.730 is stored as 10:00:05.
                                queryTime = queryTime.AddMilliseconds(-queryTime.Millisecond);
                                _lastUpdateCheck = queryTime;
                                _cachedMessages.InsertRange(0, messages.ToList());
                                // NewMessagesDownloaded fires only when the newest message is
                                // later than LastSentAt, which then moves forward. Because Send
                                // also sets LastSentAt, incoming messages older than the user's
                                // own last send don't raise this event.
                                if (LastSentAt < _cachedMessages.First().SentAtParsed)
                                {
                                    LastSentAt = _cachedMessages.First().SentAtParsed;
                                    NewMessagesDownloaded.Invoke(_cachedMessages);
                                }
                            }

                            // Set even after an empty reply, so filtering starts with the second
                            // successful poll.
                            _oldMessagesDownloaded = true;
                            MessagesDownloadedSuccessfully.Invoke();
                        }
                    }));
            }
        }

        #endregion
    }
}
