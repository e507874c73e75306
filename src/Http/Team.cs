using System;

namespace Zalvevex.Http
{
    /// <summary>
    /// A team; Admin is the leader's user id. Match ids are -1 when there is none. Message is
    /// CREATING_MATCHES while the server is busy pairing teams.
    /// </summary>
    [Serializable]
    public class Team
    {
        public long TeamId { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        public int LeagueId { get; set; }
        public int Stars { get; set; }
        public UserPersonalScore[] Scores { get; set; }
        public long CurrentMatchId { get; set; }
        public long LastMatchId { get; set; }
        public long Admin { get; set; }
        public string Message { get; set; }
    }
}
