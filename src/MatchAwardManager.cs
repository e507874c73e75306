/*
 * Turns match and league outcomes into award lists. Coin and gem amounts come from the configured
 * match awards, which are sorted by rank once at injection.
 */
using Zalvevex.Common;
using UnityEngine;
using System.Collections.Generic;
using Zenject;
using Zalvevex.Http;

namespace Zalvevex
{
	public class MatchAwardManager : Manager<MatchAwardManager>
	{
		protected List<MatchAwardEntry> _config;

		[Inject]
		private void Init(GameConfig gameConfig)
		{
			_config = gameConfig.matchConfig.matchAwards;
			// Sorting ascending by rank lets FindLast return the highest rank that doesn't exceed
			// the league id.
			_config.Sort((x,y) => x.rank.CompareTo(y.rank));
		}

		public static List<Award> DetermineMatchAward(bool isWin, long userId, TeamRecord teamScores)
		{
			return DetermineMatchAward(isWin, teamScores.OldRank); 
		}

		public static Award DetermineLeagueAward(int oldLeagueId, int newLeagueId)
		{
			// A smaller league id counts as a promotion: going from league 3 to league 2 yields a
			// pack, and any other change yields null.
			var promotion = oldLeagueId > newLeagueId;
			return promotion ? new AwardsPack("League promotion") : null;
	}

		public static List<Award> DetermineMatchAward(bool isWin, int oldLeagueId)
		{
			if (!isWin)
				return null;

			// With ranks 1, 3 and 5 and oldLeagueId 4, the entry for rank 3 is chosen. When no
			// entry matches, the award falls back to 0 coins and 10 gems.
			MatchAwardEntry entry = Instance._config.FindLast(e => e.rank <= oldLeagueId);
			return new List<Award>
			{
				new CoinsAward(entry != null ? entry.coins : 0, "match won"),
				new GemsAward(entry != null ? entry.gems : 10, "match won")
			};
	}
	}
}
