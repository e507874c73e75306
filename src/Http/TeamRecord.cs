using System;

namespace Zalvevex.Http
{
    /// <summary>
    /// A team's result in an archived match; ranks are league ids.
    /// </summary>
    [Serializable]
    public class TeamRecord
    {
        public string TeamName { get; set; }
        public int Score { get; set; }
        public int OldRank { get; set; }
        public int NewRank { get; set; }
        public int OldStars { get; set; }
        public int NewStars { get; set; }
        public int OldMaxStars { get; set; }
        public int NewMaxStars { get; set; }
        public int WinningStrike { get; set; }
    }
}
