using System;
using System.Globalization;
using System.Linq;

namespace Zalvevex.Http
{
    /// <summary>
    /// The state of a team's running match. Times come as UTC strings and are read as local time.
    /// A fresh value has no ServerTime and stands for "no result".
    /// </summary>
    [Serializable]
    public class CurrentMatchResult
    {
        /// <summary>
        /// Added to the match end, so a refresh at that time finds the match already closed.
        /// </summary>
        public const int SafetySeconds = 5;

        public long MatchId { get; set; }
        public bool IsInBattle { get; set; }
        public string MatchEnd { get; set; }
        public string ServerTime { get; set; }
        public float SecondsToMatchEnd { get; set; }
        public TeamScore[] Teams { get; set; }
        public string Message { get; set; }

        public CurrentMatchResult()
        {
            MatchId = -1;
        }

        public DateTime MatchEndParsed
        {
            get
            {
                DateTime end;
                if (string.IsNullOrEmpty(MatchEnd) ||
                    !DateTime.TryParse(MatchEnd, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out end))
                    return DateTime.Now.AddSeconds(SecondsToMatchEnd);
                return end;
            }
        }

        public DateTime MatchEndParsedWithSafetySec
        {
            get { return MatchEndParsed.AddSeconds(SafetySeconds); }
        }

        public TeamScore GetTeamScore(long teamId, bool asOpponent = false)
        {
            if (Teams == null)
                return null;
            return asOpponent
                ? Teams.FirstOrDefault(t => t.TeamId != teamId)
                : Teams.FirstOrDefault(t => t.TeamId == teamId);
        }
    }
}
