using System;

namespace Zalvevex.Http
{
    /// <summary>
    /// A Facebook friend's entry on the friends high score list.
    /// </summary>
    [Serializable]
    public class UserResult
    {
        public long UserId { get; set; }
        public string FacebookId { get; set; }
        public string Name { get; set; }
        public int HighScore { get; set; }
        public bool RecentlyActive { get; set; }
        public int LastStage { get; set; }
        public string TeamName { get; set; }
        public Team Team { get; set; }
        /// <summary>
        /// Filled on the client, 1 for the best score.
        /// </summary>
        public int placeOnFriendsList { get; set; }

        public UserResult()
        {
        }

        public UserResult(User user)
        {
            UserId = user.UserId;
            FacebookId = user.FacebookId;
            Name = user.Name;
            HighScore = user.HighScore;
            TeamName = user.TeamName;
            RecentlyActive = true;
        }
    }
}
