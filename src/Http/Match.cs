/*
 * An archived match with lookups that pick a team's own record or its opponent's by team name.
 */
using System;
using System.Linq;

namespace Zalvevex.Http
{
    /// <summary>
    /// An archived match. WinnerName is empty after a draw.
    /// </summary>
    [Serializable]
    public class Match
    {
        public long MatchId { get; set; }
        public string WinnerName { get; set; }
        public TeamRecord[] Teams { get; set; }
        public string Message { get; set; }

        public TeamRecord MyTeamRecord(string teamName)
        {
            return Teams == null ? null : Teams.FirstOrDefault(t => t.TeamName == teamName);
        }

        public TeamRecord OpponentRecord(string teamName)
        {
            // Returns the first record with another name, so with more than two teams only one of
            // them is found; null when Teams is null or holds no other name.
            return Teams == null ? null : Teams.FirstOrDefault(t => t.TeamName != teamName);
        }
    }
}
