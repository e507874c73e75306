using System;
using System.Collections.Generic;

namespace Zalvevex.Http
{
    [Serializable]
    public class TopTeamsResult
    {
        public List<Team> TopTeams { get; set; }
        public string Message { get; set; }
    }
}
