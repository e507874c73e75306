using System;

namespace Zalvevex.Http
{
    /// <summary>
    /// One player's stats. The server sends no team role; Rank comes from the local team model.
    /// </summary>
    [Serializable]
    public class UserStats
    {
        public long UserId { get; set; }
        public string Name { get; set; }
        public UserRank Rank { get; set; }
        /// <summary>
        /// How long ago the player was last seen, e.g. "5m".
        /// </summary>
        public string Online { get; set; }
        public long TotalScore { get; set; }
        public long TeamScore { get; set; }
        public int CurrentScore { get; set; }
        public int HighScore { get; set; }
        public int Accuracy { get; set; }
        public int PerfectRatio { get; set; }

        public void SetInfoFromTeamModel(UserPersonalScore member)
        {
            Rank = member != null ? member.Role : UserRank.None;
        }
    }
}
