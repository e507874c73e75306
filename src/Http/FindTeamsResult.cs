/*
 * The answer of FindTeams: the teams whose names were searched.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public class FindTeamsResult
    {
        public Team[] Results { get; set; }
    }
}
