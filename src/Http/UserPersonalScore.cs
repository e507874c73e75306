using System;

namespace Zalvevex.Http
{
    /// <summary>
    /// A team member as listed in Team.Scores.
    /// </summary>
    [Serializable]
    public class UserPersonalScore
    {
        public long UserId { get; set; }
        public UserRank Role { get; set; }
    }
}
