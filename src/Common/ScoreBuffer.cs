using System;
using Zalvevex.Http;

namespace Zalvevex.Common
{
    /// <summary>
    /// Collects the scores of finished runs and sends them to the server, one request at a time.
    /// What could not be sent stays in the buffer (and the save) for the next push.
    /// </summary>
    public class ScoreBuffer : Manager<ScoreBuffer>
    {
        public const string SCORE_BUFFER = "tbs.scoreBuffer";

        private int _buffered;
        private int _sending;
        private Action _callbacks;

        /// <summary>
        /// True while a push is on its way to the server.
        /// </summary>
        public bool IsBusy { get; private set; }

        protected override void Initialize()
        {
            base.Initialize();
            _buffered = PersistentStorage.GetInt(SCORE_BUFFER);
        }

        /// <summary>
        /// The callback runs once everything buffered has been sent, or sending failed.
        /// </summary>
        public void Push(SecureInt score, Action callback = null)
        {
            _buffered += score.Value;
            PersistentStorage.SetInt(SCORE_BUFFER, _buffered);
            if (callback != null)
                _callbacks += callback;
            if (!IsBusy)
                Send();
        }

        /// <summary>
        /// Drops the scores not sent yet, e.g. when the player leaves the team.
        /// </summary>
        public void Clear()
        {
            _buffered = 0;
            PersistentStorage.SetInt(SCORE_BUFFER, _buffered);
        }

        private void Send()
        {
            if (_buffered <= 0 || !Manager<UserManager>.Instance.IsLoggedIn)
            {
                Finish();
                return;
            }
            IsBusy = true;
            _sending = _buffered;
            Manager<UserService>.Instance.AddScore(_sending, Manager<UserManager>.Instance.HighScore.Value, SendCallback);
        }

        private void SendCallback(string error, CurrentMatchResult result)
        {
            IsBusy = false;
            if (string.IsNullOrEmpty(error))
            {
                // Clear may have run meanwhile, so the buffer never goes below zero.
                _buffered = Math.Max(0, _buffered - _sending);
                PersistentStorage.SetInt(SCORE_BUFFER, _buffered);
                Manager<MatchManager>.Instance.AddScoreCallback(result);
                if (_buffered > 0)
                {
                    Send();
                    return;
                }
            }
            Finish();
        }

        private void Finish()
        {
            Action callbacks = _callbacks;
            _callbacks = null;
            if (callbacks != null)
                callbacks();
        }
    }
}
