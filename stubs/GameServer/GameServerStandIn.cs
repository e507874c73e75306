// Stand-in for the game's REST server (it is not rebuilt here): an HttpListener on 127.0.0.1 keeping users, teams, matches, scores and chat in memory; every answer is computed from the requests it got.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    // Answers POST /<Service>/<Method> with a JSON body; a refusal is status 400 with {"Error": CODE}.
    public class GameServerStandIn : IDisposable
    {
        /// <summary>
        /// Start opens an HttpListener on Url, and a background loop hands each request to its own
        /// task, so requests run concurrently and only the shared _lock keeps the in-memory lists
        /// consistent. Answer reads the body as a JSON object (empty text gives an empty object)
        /// and looks up the route by path, ignoring case and a trailing slash. Under the lock it
        /// runs Tick, which ends expired matches and pairs waiting teams by ranking, and then runs
        /// the handler. A Refusal becomes status 400 (404 for NOT_FOUND), and any other exception
        /// becomes 500 with SERVER_ERROR.
        /// </summary>
        public const int DefaultPort = 5055;
        public const string CreatingMatchesMessage = "CREATING_MATCHES";
        // The game's own code for an unknown user, team or match (Zalvevex.Http.ErrorCodes).
        public const string EntityNotExists = "ENTITY_NOT_EXISTS";

        const int Leader = 0, Elder = 1, Member = 2, NoRank = 3;
        const int UserMessage = 0, SystemMessage = 1;

        sealed class UserRec
        {
            public long Id; public string Token; public string Name; public string FacebookId;
            public long TeamId; public int Role = NoRank;
            public int HighScore, LastStage, CurrentScore, Accuracy, PerfectRatio;
            public long TotalScore, TeamScore;
            public DateTime LastActive;
        }

        sealed class TeamRec
        {
            public long Id; public string Name; public string Country; public bool IsPrivate;
            public int LeagueId, Stars, MaxStars, Streak;
            public long CurrentMatchId = -1, LastMatchId = -1;
        }

        sealed class MatchRec
        {
            public long Id; public long[] TeamIds; public string[] Names; public int[] Scores;
            public DateTime End; public bool Ended; public string Winner; public object[] Records;
        }

        sealed class MessageRec
        {
            public long Channel; public long UserId; public string UserName; public string Body; public int Type; public DateTime SentAt;
        }

        sealed class Refusal : Exception
        {
            public Refusal(string code) : base(code) { }
        }

        readonly object _lock = new object();
        readonly List<UserRec> _users = new List<UserRec>();
        readonly List<TeamRec> _teams = new List<TeamRec>();
        readonly List<MatchRec> _matches = new List<MatchRec>();
        readonly List<MessageRec> _messages = new List<MessageRec>();
        readonly Dictionary<string, Func<JObject, object>> _routes;
        long _nextUserId = 1, _nextTeamId = 1, _nextMatchId = 1;
        HttpListener _listener;

        public GameServerStandIn(int port = DefaultPort)
        {
            Port = port;
            _routes = new Dictionary<string, Func<JObject, object>>(StringComparer.OrdinalIgnoreCase)
            {
                { "/UserService/Login", Login },
                { "/UserService/SetUsername", SetUsername },
                { "/UserService/SetFacebookId", SetFacebookId },
                { "/UserService/GetFacebookFriends", GetFacebookFriends },
                { "/UserService/GetUserStats", GetUserStats },
                { "/UserService/SetKickStats", SetKickStats },
                { "/UserService/AddScore", AddScore },
                { "/TeamService/CreateTeam", CreateTeam },
                { "/TeamService/JoinTeam", JoinTeam },
                { "/TeamService/LeaveTeam", LeaveTeam },
                { "/TeamService/GetTeam", b => TeamJson(TeamOf(Long(b, "teamId"))) },
                { "/TeamService/GetTopTeams", GetTopTeams },
                { "/TeamService/FindTeams", FindTeams },
                { "/TeamService/GetTeamProposals", GetTeamProposals },
                { "/TeamService/SetIsPrivate", SetIsPrivate },
                { "/TeamService/PromoteUser", b => ChangeRole(b, Member, Elder) },
                { "/TeamService/DemoteUser", b => ChangeRole(b, Elder, Member) },
                { "/TeamService/KickPlayer", KickPlayer },
                { "/TeamService/GetCurrentMatchResults", GetCurrentMatchResults },
                { "/TeamService/GetArchivedMatch", GetArchivedMatch },
                { "/ChatService/SendNew", SendNew },
                { "/ChatService/GetMessagesByCount", GetMessagesByCount },
            };
        }

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port + "/";
        // A match ends this long after it starts (or at EndCurrentMatches).
        public TimeSpan MatchLength { get; set; } = TimeSpan.FromDays(1);
        public int MaxTeamMembers { get; set; } = 20;
        public int StartLeague { get; set; } = 10;
        // While true, team and match answers say the server is busy creating matches.
        public bool CreatingMatches { get; set; }
        public bool IsRunning => _listener != null && _listener.IsListening;

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            if (IsRunning) return;
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            var listener = _listener;
            Task.Run(() => Listen(listener));
        }

        public void Stop()
        {
            if (_listener == null) return;
            try { _listener.Close(); } catch (ObjectDisposedException) { }
            _listener = null;
        }

        public void Dispose() => Stop();

        // Ends every running match now: archives it with its winner, moves stars and leagues, pairs teams again.
        public void EndCurrentMatches()
        {
            lock (_lock)
            {
                foreach (var m in _matches.Where(x => !x.Ended)) m.End = DateTime.UtcNow;
                Tick();
            }
        }

        async Task Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            int status = 200;
            object answer;
            try
            {
                string text;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
                var body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                Func<JObject, object> route;
                if (!_routes.TryGetValue(context.Request.Url.AbsolutePath.TrimEnd('/'), out route)) throw new Refusal("NOT_FOUND");
                lock (_lock)
                {
                    Tick();
                    answer = route(body);
                }
            }
            catch (Refusal refusal)
            {
                status = refusal.Message == "NOT_FOUND" ? 404 : 400;
                answer = new { Error = refusal.Message };
            }
            catch (Exception)
            {
                status = 500;
                answer = new { Error = "SERVER_ERROR" };
            }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        #region Users

        object Login(JObject b)
        {
            string token = Str(b, "token");
            if (string.IsNullOrEmpty(token)) throw new Refusal("INVALID_TOKEN");
            var user = _users.FirstOrDefault(u => u.Token == token);
            if (user == null)
            {
                user = new UserRec { Id = _nextUserId++, Token = token };
                _users.Add(user);
            }
            user.LastActive = DateTime.UtcNow;
            return UserJson(user);
        }

        object SetUsername(JObject b)
        {
            var user = Caller(b);
            string name = (Str(b, "username") ?? "").Trim();
            if (name.Length == 0) throw new Refusal("USERNAME_EMPTY");
            if (_users.Any(u => u != user && string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new Refusal("USERNAME_TAKEN");
            user.Name = name;
            return UserJson(user);
        }

        object SetFacebookId(JObject b)
        {
            var user = Caller(b);
            user.FacebookId = Str(b, "fbId");
            return UserJson(user);
        }

        object GetFacebookFriends(JObject b)
        {
            var ids = new HashSet<string>((b.GetValue("fbIds", StringComparison.OrdinalIgnoreCase) as JArray ?? new JArray()).Select(x => (string)x));
            return _users.Where(u => !string.IsNullOrEmpty(u.FacebookId) && ids.Contains(u.FacebookId)).Select(u =>
            {
                var team = _teams.FirstOrDefault(t => t.Id == u.TeamId);
                return new
                {
                    UserId = u.Id, FacebookId = u.FacebookId, Name = u.Name, HighScore = u.HighScore, LastStage = u.LastStage,
                    RecentlyActive = DateTime.UtcNow - u.LastActive < TimeSpan.FromDays(1),
                    TeamName = team != null ? team.Name : null, Team = team != null ? TeamJson(team) : null
                };
            }).ToArray();
        }

        object GetUserStats(JObject b)
        {
            var u = UserOf(Long(b, "userId"));
            return new
            {
                UserId = u.Id, Name = u.Name, Online = Ago(DateTime.UtcNow - u.LastActive), TotalScore = u.TotalScore,
                TeamScore = u.TeamScore, CurrentScore = u.CurrentScore, HighScore = u.HighScore,
                Accuracy = u.Accuracy, PerfectRatio = u.PerfectRatio
            };
        }

        object SetKickStats(JObject b)
        {
            var user = Caller(b);
            user.Accuracy = (int)Long(b, "accuracy");
            user.PerfectRatio = (int)Long(b, "perfectRatio");
            return UserJson(user);
        }

        // A finished run: the score goes to the player's totals and, in a running match, to the team.
        object AddScore(JObject b)
        {
            var user = Caller(b);
            int score = Math.Max(0, (int)Long(b, "score"));
            user.HighScore = Math.Max(user.HighScore, (int)Long(b, "highscore"));
            user.TotalScore += score;
            var team = _teams.FirstOrDefault(t => t.Id == user.TeamId);
            var match = team == null ? null : _matches.FirstOrDefault(m => m.Id == team.CurrentMatchId && !m.Ended);
            if (match != null)
            {
                match.Scores[Array.IndexOf(match.TeamIds, team.Id)] += score;
                user.CurrentScore += score;
                user.TeamScore += score;
            }
            return MatchResultJson(match);
        }

        #endregion

        #region Teams

        object CreateTeam(JObject b)
        {
            var user = Caller(b);
            if (user.TeamId > 0) throw new Refusal("USER_IN_TEAM");
            string name = (Str(b, "teamName") ?? "").Trim();
            if (name.Length == 0) throw new Refusal("TEAM_NAME_EMPTY");
            if (_teams.Any(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))) throw new Refusal("TEAM_NAME_TAKEN");
            var team = new TeamRec
            {
                Id = _nextTeamId++, Name = name, Country = Str(b, "country"), IsPrivate = Bool(b, "isPrivate"),
                LeagueId = StartLeague, MaxStars = 3
            };
            _teams.Add(team);
            Enter(user, team, Leader);
            return TeamJson(team);
        }

        object JoinTeam(JObject b)
        {
            var user = Caller(b);
            var team = TeamOf(Long(b, "teamId"));
            if (user.TeamId > 0) throw new Refusal("USER_IN_TEAM");
            if (team.IsPrivate) throw new Refusal("TEAM_PRIVATE");
            if (Members(team).Count >= MaxTeamMembers) throw new Refusal("TEAM_FULL");
            Enter(user, team, Member);
            return TeamJson(team);
        }

        object LeaveTeam(JObject b)
        {
            var user = Caller(b);
            var team = TeamOf(Long(b, "teamId"));
            if (user.TeamId != team.Id) throw new Refusal("NOT_IN_TEAM");
            Remove(user, team);
            return UserJson(user);
        }

        object KickPlayer(JObject b)
        {
            var actor = Caller(b);
            var team = TeamOf(Long(b, "teamId"));
            var target = UserOf(Long(b, "userId"));
            if (actor.TeamId != team.Id || target.TeamId != team.Id) throw new Refusal("NOT_IN_TEAM");
            // A leader kicks anyone else, an elder only members.
            if (actor == target || !(actor.Role == Leader || (actor.Role == Elder && target.Role == Member)))
                throw new Refusal("NOT_ADMIN");
            Remove(target, team);
            return TeamJson(team);
        }

        // Only the leader promotes a member to elder or demotes an elder to member.
        object ChangeRole(JObject b, int from, int to)
        {
            var actor = Caller(b);
            var target = UserOf(Long(b, "userId"));
            if (actor.TeamId <= 0 || target.TeamId != actor.TeamId) throw new Refusal("NOT_IN_TEAM");
            if (actor.Role != Leader) throw new Refusal("NOT_ADMIN");
            if (target.Role != from) throw new Refusal(to == Elder ? "CANNOT_PROMOTE" : "CANNOT_DEMOTE");
            target.Role = to;
            return TeamJson(TeamOf(actor.TeamId));
        }

        object SetIsPrivate(JObject b)
        {
            var actor = Caller(b);
            var team = TeamOf(Long(b, "teamId"));
            if (actor.TeamId != team.Id || actor.Role != Leader) throw new Refusal("NOT_ADMIN");
            team.IsPrivate = Bool(b, "isPrivate");
            return TeamJson(team);
        }

        // The top teams, plus the asking team and its neighbours when it is lower down.
        object GetTopTeams(JObject b)
        {
            var ranking = Ranking();
            int count = (int)Long(b, "topCount");
            var shown = ranking.Take(count).ToList();
            int mine = ranking.FindIndex(t => t.Id == Long(b, "teamId"));
            if (mine >= count)
                shown.AddRange(ranking.Skip(Math.Max(count, mine - 1)).Take(mine + 2 - Math.Max(count, mine - 1)));
            return new { TopTeams = shown.Select(TeamJson).ToList(), Message = Busy() };
        }

        object FindTeams(JObject b)
        {
            string text = Str(b, "teamName") ?? "";
            var found = Ranking().Where(t => !t.IsPrivate && t.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            return new { Results = found.Take((int)Long(b, "count")).Select(TeamJson).ToArray() };
        }

        object GetTeamProposals(JObject b)
        {
            return Ranking().Where(t => !t.IsPrivate && Members(t).Count < MaxTeamMembers)
                .Take((int)Long(b, "count")).Select(TeamJson).ToArray();
        }

        void Enter(UserRec user, TeamRec team, int role)
        {
            user.TeamId = team.Id;
            user.Role = role;
            user.CurrentScore = 0;
            Pair();
        }

        // The leader's place goes to the first elder, else the first member; an empty team is gone.
        void Remove(UserRec user, TeamRec team)
        {
            user.TeamId = 0;
            user.CurrentScore = 0;
            bool wasLeader = user.Role == Leader;
            user.Role = NoRank;
            var rest = Members(team);
            if (rest.Count == 0)
            {
                _teams.Remove(team);
                return;
            }
            if (wasLeader) rest.OrderBy(u => u.Role).ThenBy(u => u.Id).First().Role = Leader;
        }

        List<UserRec> Members(TeamRec team) => _users.Where(u => u.TeamId == team.Id).ToList();

        // Best league first (a lower id is a higher league), then stars.
        List<TeamRec> Ranking() => _teams.OrderBy(t => t.LeagueId).ThenByDescending(t => t.Stars).ThenBy(t => t.Id).ToList();

        object TeamJson(TeamRec t)
        {
            var members = Members(t);
            var leader = members.FirstOrDefault(u => u.Role == Leader);
            return new
            {
                TeamId = t.Id, Name = t.Name, Position = Ranking().IndexOf(t) + 1, LeagueId = t.LeagueId, Stars = t.Stars,
                MaxStars = t.MaxStars, IsPrivate = t.IsPrivate, Admin = leader != null ? leader.Id : -1,
                CurrentMatchId = t.CurrentMatchId, LastMatchId = t.LastMatchId, Message = Busy(),
                Scores = members.Select(u => new { UserId = u.Id, Name = u.Name, Role = u.Role, Score = u.CurrentScore }).ToArray()
            };
        }

        #endregion

        #region Matches

        object GetCurrentMatchResults(JObject b)
        {
            long id = Long(b, "matchId");
            return MatchResultJson(_matches.FirstOrDefault(m => m.Id == id));
        }

        object GetArchivedMatch(JObject b)
        {
            long id = Long(b, "matchId");
            var match = _matches.FirstOrDefault(m => m.Id == id && m.Ended);
            if (match == null) throw new Refusal(EntityNotExists);
            return new { MatchId = match.Id, WinnerName = match.Winner, Teams = match.Records, Message = Busy() };
        }

        object MatchResultJson(MatchRec m)
        {
            var now = DateTime.UtcNow;
            if (m == null)
                return new { MatchId = -1L, IsInBattle = false, ServerTime = Iso(now), SecondsToMatchEnd = 0f, Teams = new object[0], Message = Busy() };
            return new
            {
                MatchId = m.Id, IsInBattle = !m.Ended, MatchEnd = Iso(m.End), ServerTime = Iso(now), Message = Busy(),
                SecondsToMatchEnd = m.Ended ? 0f : (float)(m.End - now).TotalSeconds,
                Teams = Enumerable.Range(0, 2).Select(i =>
                {
                    var team = _teams.FirstOrDefault(t => t.Id == m.TeamIds[i]);
                    return new
                    {
                        TeamId = m.TeamIds[i], TeamName = m.Names[i], Score = m.Scores[i],
                        Stars = team != null ? team.Stars : 0, MaxStars = team != null ? team.MaxStars : 0,
                        LeagueId = team != null ? team.LeagueId : 0
                    };
                }).ToArray()
            };
        }

        // Ends matches whose time is up, then pairs the teams that have none.
        void Tick()
        {
            foreach (var m in _matches.Where(x => !x.Ended && x.End <= DateTime.UtcNow).ToList()) EndMatch(m);
            Pair();
        }

        void Pair()
        {
            var waiting = Ranking().Where(t => t.CurrentMatchId < 0).ToList();
            for (int i = 0; i + 1 < waiting.Count; i += 2)
            {
                var pair = new[] { waiting[i], waiting[i + 1] };
                var match = new MatchRec
                {
                    Id = _nextMatchId++, TeamIds = pair.Select(t => t.Id).ToArray(), Names = pair.Select(t => t.Name).ToArray(),
                    Scores = new int[2], End = DateTime.UtcNow + MatchLength
                };
                _matches.Add(match);
                foreach (var t in pair) t.CurrentMatchId = match.Id;
            }
        }

        // A win gives a star (two from the third win in a row); a full row of stars moves the team a league up; a loss takes one.
        void EndMatch(MatchRec m)
        {
            m.Ended = true;
            m.Winner = m.Scores[0] == m.Scores[1] ? string.Empty : m.Names[m.Scores[0] > m.Scores[1] ? 0 : 1];
            m.Records = new object[2];
            for (int i = 0; i < 2; i++)
            {
                var team = _teams.FirstOrDefault(t => t.Id == m.TeamIds[i]);
                if (team == null)
                {
                    m.Records[i] = new { TeamName = m.Names[i], Score = m.Scores[i] };
                    continue;
                }
                int oldLeague = team.LeagueId, oldStars = team.Stars, oldMax = team.MaxStars;
                if (m.Winner == team.Name)
                {
                    team.Streak++;
                    team.Stars += team.Streak >= 3 ? 2 : 1;
                    while (team.Stars >= team.MaxStars && team.LeagueId > 1)
                    {
                        team.Stars -= team.MaxStars;
                        team.LeagueId--;
                    }
                    team.Stars = Math.Min(team.Stars, team.MaxStars);
                }
                else if (m.Winner.Length > 0)
                {
                    team.Streak = 0;
                    team.Stars = Math.Max(0, team.Stars - 1);
                }
                m.Records[i] = new
                {
                    TeamName = m.Names[i], Score = m.Scores[i], OldRank = oldLeague, NewRank = team.LeagueId, OldStars = oldStars,
                    NewStars = team.Stars, OldMaxStars = oldMax, NewMaxStars = team.MaxStars, WinningStrike = team.Streak
                };
                team.LastMatchId = m.Id;
                team.CurrentMatchId = -1;
                bool won = m.Winner == team.Name || (m.Winner.Length == 0 && m.Scores[i] != 0);
                Post(team.Id, 0, null, won ? "Match_MatchWon" : "Match_MatchLost", SystemMessage);
                foreach (var u in Members(team)) u.CurrentScore = 0;
            }
        }

        string Busy() => CreatingMatches ? CreatingMatchesMessage : null;

        #endregion

        #region Chat

        object SendNew(JObject b)
        {
            var user = UserOf(Long(b, "userId"));
            long channel = Long(b, "channelId");
            if (user.TeamId != channel || channel <= 0) throw new Refusal("NOT_IN_TEAM");
            string body = Str(b, "message");
            if (string.IsNullOrEmpty(body)) throw new Refusal("MESSAGE_EMPTY");
            user.LastActive = DateTime.UtcNow;
            return MessageJson(Post(channel, user.Id, Str(b, "author") ?? user.Name, body, UserMessage));
        }

        // The newest messages first, only those sent after newerThan.
        object GetMessagesByCount(JObject b)
        {
            long channel = Long(b, "channelId");
            DateTime after;
            if (!DateTime.TryParse(Str(b, "newerThan"), CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out after))
                after = DateTime.MinValue;
            return _messages.Where(m => m.Channel == channel && m.SentAt > after).OrderByDescending(m => m.SentAt)
                .Take((int)Long(b, "count")).Select(MessageJson).ToArray();
        }

        MessageRec Post(long channel, long userId, string userName, string body, int type)
        {
            var message = new MessageRec { Channel = channel, UserId = userId, UserName = userName, Body = body, Type = type, SentAt = DateTime.UtcNow };
            _messages.Add(message);
            return message;
        }

        static object MessageJson(MessageRec m) =>
            new { Body = m.Body, UserId = m.UserId, UserName = m.UserName, Type = m.Type, SentAt = Iso(m.SentAt) };

        #endregion

        #region Helpers

        UserRec Caller(JObject b)
        {
            string token = Str(b, "token");
            var user = _users.FirstOrDefault(u => u.Token == token);
            if (user == null) throw new Refusal(EntityNotExists);
            user.LastActive = DateTime.UtcNow;
            return user;
        }

        UserRec UserOf(long id) => _users.FirstOrDefault(u => u.Id == id) ?? throw new Refusal(EntityNotExists);

        TeamRec TeamOf(long id) => _teams.FirstOrDefault(t => t.Id == id) ?? throw new Refusal(EntityNotExists);

        object UserJson(UserRec u)
        {
            var team = _teams.FirstOrDefault(t => t.Id == u.TeamId);
            return new { UserId = u.Id, Name = u.Name, FacebookId = u.FacebookId, TeamId = u.TeamId, TeamName = team != null ? team.Name : null, HighScore = u.HighScore };
        }

        static JToken Field(JObject b, string key) => b.GetValue(key, StringComparison.OrdinalIgnoreCase);
        static string Str(JObject b, string key) { var v = Field(b, key); return v == null || v.Type == JTokenType.Null ? null : (string)v; }
        static long Long(JObject b, string key) { var v = Field(b, key); return v == null || v.Type == JTokenType.Null ? 0 : (long)v; }
        static bool Bool(JObject b, string key) { var v = Field(b, key); return v != null && v.Type == JTokenType.Boolean && (bool)v; }
        static string Iso(DateTime utc) => utc.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);

        static string Ago(TimeSpan span)
        {
            if (span.TotalMinutes < 1) return (int)span.TotalSeconds + "s";
            if (span.TotalHours < 1) return (int)span.TotalMinutes + "m";
            if (span.TotalDays < 1) return (int)span.TotalHours + "h";
            return (int)span.TotalDays + "d";
        }

        #endregion
    }
}
