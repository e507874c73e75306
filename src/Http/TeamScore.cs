using System;

namespace Zalvevex.Http
{
    /// <summary>
    /// One team's side of a match.
    /// </summary>
    [Serializable]
    public class TeamScore
    {
        public long TeamId { get; set; }
        public string TeamName { get; set; }
        public int Score { get; set; }
        public int Stars { get; set; }
        public int MaxStars { get; set; }
        public int LeagueId { get; set; }

        public TeamScore()
        {
        }

        /// <summary>
        /// The team as it stood before the match (old) or after it.
        /// </summary>
        public TeamScore(TeamRecord record, bool old)
        {
            TeamName = record.TeamName;
            Score = record.Score;
            Stars = old ? record.OldStars : record.NewStars;
            MaxStars = old ? record.OldMaxStars : record.NewMaxStars;
            LeagueId = old ? record.OldRank : record.NewRank;
        }
    }
}
