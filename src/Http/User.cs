using System;

namespace Zalvevex.Http
{
    /// <summary>
    /// The player's account as the server keeps it; TeamId is 0 and TeamName null without a team.
    /// </summary>
    [Serializable]
    public class User
    {
        public long UserId { get; set; }
        public string Name { get; set; }
        public string FacebookId { get; set; }
        public long TeamId { get; set; }
        public string TeamName { get; set; }
        public int HighScore { get; set; }
    }
}
