/*
 * Wraps each team and match call as a POST through RequestRunner. Each call builds its own
 * parameter object and hands the typed callback on unchanged. Calls that change a team or act as
 * the player add the token, which is read from UserManager at call time. GetTeam, GetTopTeams,
 * FindTeams, GetTeamProposals and the two match queries send only ids or counts. Errors and
 * results arrive only through the callback, as RequestRunner reports them.
 */
using Zalvevex.Common;

namespace Zalvevex.Http
{
    /// <summary>
    /// The server's team and match calls; each goes to /TeamService/&lt;method&gt;. Calls that act for
    /// the player carry the device token.
    /// </summary>
    public class TeamService : Manager<TeamService>
    {
        /// <summary>
        /// Prefixed to the method name, giving paths like /TeamService/GetTeam that RequestRunner
        /// joins to its base URL.
        /// </summary>
        private const string Path = "/TeamService/";

        /// <summary>
        /// Sends the name, country and privacy flag together with the token, and answers with a
        /// Team.
        /// </summary>
        public void CreateTeam(string teamName, string country, bool isPrivate, RequestRunner.RequestFinishedHandler<Team> callback)
        {
            Run(
                "CreateTeam",
                new CreateTeamParams { teamName = teamName, token = Token, country = country, isPrivate = isPrivate },
                callback);
        }

        public void JoinTeam(long teamId, RequestRunner.RequestFinishedHandler<Team> callback)
        {
            Run("JoinTeam", new JoinTeamParams { teamId = teamId, token = Token }, callback);
        }

        /// <summary>
        /// Unlike the other membership calls, this one answers with the player's User rather than a
        /// Team.
        /// </summary>
        public void LeaveTeam(long teamId, RequestRunner.RequestFinishedHandler<User> callback)
        {
            Run("LeaveTeam", new LeaveTeamParams { teamId = teamId, token = Token }, callback);
        }

        public void GetTeam(long teamId, RequestRunner.RequestFinishedHandler<Team> callback)
        {
            Run("GetTeam", new GetTeamParams { teamId = teamId }, callback);
        }

        /// <summary>
        /// The best topCount teams, plus the given team and its neighbours when it ranks lower.
        /// </summary>
        public void GetTopTeams(long teamId, int topCount, RequestRunner.RequestFinishedHandler<TopTeamsResult> callback)
        {
            Run("GetTopTeams", new GetTopTeamsParams { teamId = teamId, topCount = topCount }, callback);
        }

        public void FindTeams(string teamName, int count, RequestRunner.RequestFinishedHandler<FindTeamsResult> callback)
        {
            Run("FindTeams", new FindTeamsParams { teamName = teamName, count = count }, callback);
        }

        public void GetTeamProposals(int count, RequestRunner.RequestFinishedHandler<Team[]> callback)
        {
            Run("GetTeamProposals", new GetTeamProposalsParams { count = count }, callback);
        }

        public void SetIsPrivate(long teamId, bool isPrivate, RequestRunner.RequestFinishedHandler<Team> callback)
        {
            Run("SetIsPrivate", new SetIsPrivateParams { teamId = teamId, token = Token, isPrivate = isPrivate }, callback);
        }

        /// <summary>
        /// Promote and demote send only the target user id and the token, with no team id, unlike
        /// KickPlayer.
        /// </summary>
        public void PromoteUser(long userId, RequestRunner.RequestFinishedHandler<Team> callback)
        {
            Run("PromoteUser", new PromoteUserParams { userId = userId, token = Token }, callback);
        }

        public void DemoteUser(long userId, RequestRunner.RequestFinishedHandler<Team> callback)
        {
            Run("DemoteUser", new DemoteUserParams { userId = userId, token = Token }, callback);
        }

        /// <summary>
        /// Sends the team id as well as the user id, along with the token.
        /// </summary>
        public void KickPlayer(long teamId, long userId, RequestRunner.RequestFinishedHandler<Team> callback)
        {
            Run("KickPlayer", new KickPlayerParams { teamId = teamId, token = Token, userId = userId }, callback);
        }

        /// <summary>
        /// Answers with a CurrentMatchResult whose times stay strings until its own properties
        /// parse them.
        /// </summary>
        public void GetCurrentMatchResults(long matchId, RequestRunner.RequestFinishedHandler<CurrentMatchResult> callback)
        {
            Run("GetCurrentMatchResults", new GetCurrentMatchResultsParams { matchId = matchId }, callback);
        }

        /// <summary>
        /// The Match answer is read by team name, not by id, through MyTeamRecord and
        /// OpponentRecord.
        /// </summary>
        public void GetArchivedMatch(long matchId, RequestRunner.RequestFinishedHandler<Match> callback)
        {
            Run("GetArchivedMatch", new GetArchivedMatchParams { matchId = matchId }, callback);
        }

        /// <summary>
        /// Read on every call, so a token that changes later is picked up without rebuilding the
        /// service.
        /// </summary>
        private static string Token
        {
            get { return Manager<UserManager>.Instance.Token; }
        }

        /// <summary>
        /// Static and stateless; every call goes through the shared RequestRunner instance.
        /// </summary>
        private static void Run<T>(string method, object body, RequestRunner.RequestFinishedHandler<T> callback)
        {
            Manager<RequestRunner>.Instance.Post(Path + method, body, callback);
        }
    }
}
