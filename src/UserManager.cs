using System;
using Zalvevex.Common;
using Zalvevex.Http;
using Zalvevex.Network;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// The player's server account. Logs in with the device token as soon as it wakes (the server
    /// creates the user on the first login), keeps the high score and the Facebook data in the
    /// save, and tells the server when they change.
    /// </summary>
    public class UserManager : Manager<UserManager>, IGameRestart
    {
        public const string HIGHSCORE = "tbs.user.highscore";
        public const string FACEBOOK_ID = "tbs.user.facebookId";
        public const string FACEBOOK_NAME = "tbs.user.facebookName";

        public event Action FacebookDataChanged = () => { };
        public event Action FacebookPhotoChanged = () => { };
        public event Action UserUpdated = () => { };
        public event Action UsernameChanged = () => { };
        public event Action UserJoinedTeam = () => { };

        private bool _loginInProgress;
        private Action<bool> _loginCallbacks;

        /// <summary>
        /// The player, known to the server from the first successful login; until then a blank
        /// user, as the views read it offline too.
        /// </summary>
        public User LoggedUser { get; private set; } = new User();

        private bool _isLoggedIn;

        /// <summary>
        /// The device token that identifies the player on the server.
        /// </summary>
        public string Token
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        /// <summary>
        /// Made before waking, as other objects may read it first.
        /// </summary>
        public SecureInt HighScore { get; private set; } = new SecureInt();
        public bool HasBeatenHighscoreInLastRound { get; private set; }
        public string UserFbID { get; private set; }
        public string UserRealName { get; private set; }
        public Sprite ProfilePhoto { get; private set; }

        public bool IsLoggedIn
        {
            get { return _isLoggedIn; }
        }

        public bool IsLoggedInToFb
        {
            get { return !string.IsNullOrEmpty(UserFbID); }
        }

        /// <summary>
        /// -1 while nobody is logged in.
        /// </summary>
        public long UserId
        {
            get { return IsLoggedIn ? LoggedUser.UserId : -1; }
        }

        /// <summary>
        /// Null while nobody is logged in or no name has been set.
        /// </summary>
        public string UserName
        {
            get { return IsLoggedIn ? LoggedUser.Name : null; }
        }

        protected override void Initialize()
        {
            base.Initialize();
            LoadData();
            PersistentStorage.Loaded.Add(LoadData);
        }

        /// <summary>
        /// Logs in at start, once every manager and service has woken.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            Login();
        }

        public void OnGameRestart()
        {
            PersistentStorage.Loaded.Remove(LoadData);
        }

        private void LoadData()
        {
            HighScore.Value = PersistentStorage.GetInt(HIGHSCORE);
            UserFbID = PersistentStorage.GetString(FACEBOOK_ID);
            UserRealName = PersistentStorage.GetString(FACEBOOK_NAME);
        }

        public bool IsMe(long userId)
        {
            return IsLoggedIn && userId == LoggedUser.UserId;
        }

        /// <summary>
        /// Logs in again even when logged in, to refresh the user. Calls made while a login is
        /// running wait for it.
        /// </summary>
        public void Login(Action<bool> callback = null)
        {
            if (callback != null)
                _loginCallbacks += callback;
            if (_loginInProgress)
                return;
            _loginInProgress = true;
            Manager<UserService>.Instance.Login(Token, LoginCallback);
        }

        private void LoginCallback(string error, User result)
        {
            _loginInProgress = false;
            bool success = string.IsNullOrEmpty(error) && result != null;
            SetServerAvailable(success);
            if (success)
            {
                LoggedUser = result;
                _isLoggedIn = true;
                SyncWithServer();
                // Until Facebook friends arrive, the friends list holds the player alone.
                if (FriendsManager.HasInstance && Manager<FriendsManager>.Instance.FriendsCache == null)
                    Manager<FriendsManager>.Instance.FriendsCacheInit();
                UserUpdated();
            }
            else
            {
                Debug.LogWarning("Login failed: " + error);
            }

            Action<bool> callbacks = _loginCallbacks;
            _loginCallbacks = null;
            if (callbacks != null)
                callbacks(success);
        }

        /// <summary>
        /// The better high score wins, and a Facebook id known only here is sent up.
        /// </summary>
        private void SyncWithServer()
        {
            if (LoggedUser.HighScore > HighScore.Value)
            {
                HighScore.Value = LoggedUser.HighScore;
                PersistentStorage.SetInt(HIGHSCORE, HighScore);
            }
            else if (LoggedUser.HighScore < HighScore.Value)
            {
                LoggedUser.HighScore = HighScore.Value;
                SendHighscore();
            }

            if (IsLoggedInToFb && LoggedUser.FacebookId != UserFbID)
                SendFacebookId();
        }

        /// <summary>
        /// A successful answer from the game server means it is available; a failed login means
        /// it is not. Until the first network check there is no status, and a reached server shows
        /// the internet works too.
        /// </summary>
        private static void SetServerAvailable(bool available)
        {
            MetaContext meta = Contexts.sharedInstance.meta;
            if (!meta.hasCurrentNetworkStatus)
            {
                if (available)
                    meta.ReplaceCurrentNetworkStatus(new NetworkStatus
                    {
                        InternetConnectionAvailable = true,
                        ServerAvailable = true,
                        TeamServiceAvailable = true
                    });
                return;
            }

            NetworkStatus current = meta.currentNetworkStatus.status;
            if (current.ServerAvailable == available)
                return;
            meta.ReplaceCurrentNetworkStatus(new NetworkStatus
            {
                InternetConnectionAvailable = current.InternetConnectionAvailable,
                ServerAvailable = available,
                TeamServiceAvailable = current.TeamServiceAvailable
            });
        }

        public void SetUsername(string username, RequestRunner.RequestFinishedHandler<User> callback)
        {
            Manager<UserService>.Instance.SetUsername(username, (error, result) =>
            {
                if (string.IsNullOrEmpty(error) && result != null)
                {
                    LoggedUser = result;
                    UsernameChanged();
                }
                callback(error, result);
            });
        }

        /// <summary>
        /// An empty name keeps the one already known; the name comes later than the id.
        /// </summary>
        public void SetFacebookData(string facebookId, string name)
        {
            UserFbID = facebookId;
            if (!string.IsNullOrEmpty(name))
                UserRealName = name;
            PersistentStorage.SetString(FACEBOOK_ID, UserFbID);
            PersistentStorage.SetString(FACEBOOK_NAME, UserRealName);
            if (IsLoggedIn && LoggedUser.FacebookId != UserFbID)
                SendFacebookId();
            FacebookDataChanged();
        }

        public void LoggedInToFacebook(string facebookId)
        {
            SetFacebookData(facebookId, null);
        }

        public void LoggedOutFromFacebook()
        {
            UserFbID = null;
            UserRealName = null;
            ProfilePhoto = null;
            PersistentStorage.DeleteKey(FACEBOOK_ID);
            PersistentStorage.DeleteKey(FACEBOOK_NAME);
            FacebookDataChanged();
            FacebookPhotoChanged();
        }

        public void SetProfilePicture(Sprite photo)
        {
            ProfilePhoto = photo;
            FacebookPhotoChanged();
        }

        private void SendFacebookId()
        {
            Manager<UserService>.Instance.SetFacebookId(UserFbID, (error, result) =>
            {
                if (string.IsNullOrEmpty(error) && result != null)
                {
                    LoggedUser = result;
                    UserUpdated();
                }
            });
        }

        /// <summary>
        /// Keeps the user's team fields in step after joining, creating or leaving a team
        /// (null).
        /// </summary>
        public void TeamUserUpdate(Team team)
        {
            if (!IsLoggedIn)
                return;
            LoggedUser.TeamId = team != null ? team.TeamId : 0;
            LoggedUser.TeamName = team != null ? team.Name : null;
            if (team != null)
                UserJoinedTeam();
        }

        /// <summary>
        /// Called when a round finishes: a better score becomes the high score, is saved and sent
        /// to the server.
        /// </summary>
        public void UpdateHighscore()
        {
            HasBeatenHighscoreInLastRound = RoundManager.Score > HighScore;
            if (!HasBeatenHighscoreInLastRound)
                return;

            HighScore.Value = RoundManager.Score.Value;
            PersistentStorage.SetInt(HIGHSCORE, HighScore);
            if (Manager<FriendsManager>.HasInstance)
                Manager<FriendsManager>.Instance.SetHighscoreInCache(HighScore.Value);
            if (IsLoggedIn)
            {
                LoggedUser.HighScore = HighScore.Value;
                SendHighscore();
            }
        }

        private void SendHighscore()
        {
            Manager<UserService>.Instance.AddScore(0, HighScore.Value, (error, result) => { });
        }
    }
}
