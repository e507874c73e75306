/*
 * Wraps each user call as a POST through RequestRunner, with one parameter object per call. Login
 * is the only call that takes its token as an argument, and it also reports the device model and
 * platform name. The later calls that act for the player read the token from UserManager each
 * time. GetFacebookFriends and GetUserStats send only ids and no token.
 */
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex.Http
{
    /// <summary>
    /// The server's user calls; each goes to /UserService/&lt;method&gt;. Calls on behalf of the
    /// player carry the device token.
    /// </summary>
    public class UserService : Manager<UserService>
    {
        private const string Path = "/UserService/";

        public void Login(string token, RequestRunner.RequestFinishedHandler<User> callback)
        {
            // The platform is sent as the enum name, e.g. "Android".
            Run(
                "Login",
                new LoginParams
                {
                    token = token,
                    device = SystemInfo.deviceModel,
                    platform = Application.platform.ToString()
                },
                callback);
        }

        public void SetUsername(string username, RequestRunner.RequestFinishedHandler<User> callback)
        {
            Run("SetUsername", new SetUsernameParams { username = username, token = Token }, callback);
        }

        public void SetFacebookId(string fbId, RequestRunner.RequestFinishedHandler<User> callback)
        {
            Run("SetFacebookId", new SetFacebookIdParams { fbId = fbId, token = Token }, callback);
        }

        /// <summary>
        /// Answers with UserResult entries, one list for all the given Facebook ids in a single
        /// request.
        /// </summary>
        public void GetFacebookFriends(string[] fbIds, RequestRunner.RequestFinishedHandler<UserResult[]> callback)
        {
            Run("GetFacebookFriends", new GetFacebookFriendsParams { fbIds = fbIds }, callback);
        }

        public void GetUserStats(long userId, RequestRunner.RequestFinishedHandler<UserStats> callback)
        {
            Run("GetUserStats", new GetUserStatsParams { userId = userId }, callback);
        }

        /// <summary>
        /// Both values are sent as whole numbers together with the token.
        /// </summary>
        public void SetKickStats(int accuracy, int perfectRatio, RequestRunner.RequestFinishedHandler<User> callback)
        {
            Run("SetKickStats", new SetKickStatsParams { accuracy = accuracy, perfectRatio = perfectRatio, token = Token }, callback);
        }

        /// <summary>
        /// Adds a finished run's score to the player and, during a match, to the team's score.
        /// </summary>
        public void AddScore(int score, int highscore, RequestRunner.RequestFinishedHandler<CurrentMatchResult> callback)
        {
            // Answers with a CurrentMatchResult rather than the User, so the caller gets the match
            // state back.
            Run("AddScore", new AddScoreParams { score = score, highscore = highscore, token = Token }, callback);
        }

        /// <summary>
        /// Read fresh from UserManager on every call.
        /// </summary>
        private static string Token
        {
            get { return Manager<UserManager>.Instance.Token; }
        }

        private static void Run<T>(string method, object body, RequestRunner.RequestFinishedHandler<T> callback)
        {
            Manager<RequestRunner>.Instance.Post(Path + method, body, callback);
        }
    }
}
