/*
 * Serializable settings for matches: a list of award entries, each pairing coin and gem amounts
 * with a rank, plus one integer price.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.Assertions;

namespace Zalvevex
{
    [Serializable]
    public class MatchConfig
    {
        public List<MatchAwardEntry> matchAwards;
        public int createTeamSCPrice;
    }

    [Serializable]
    public class MatchAwardEntry
    {
        public int coins;
        public int gems;
        public int rank;
    }
}
