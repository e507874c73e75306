/*
 * Holds a table of rewards keyed by day and maps days beyond the table's last day back into its
 * final week.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zalvevex.Common
{
	[System.Serializable]
	public class DailyRewardsElement
	{
		public int day;
		public RewardType rewardType;
		public string value;
	}

	public class DailyRewardsStorage : ScriptableObject
	{
		public List<DailyRewardsElement> rewards;
		protected int _maxDay = -1;

		protected int MaxDay
		{
			get
			{
				// The scan runs once and its result is cached. An empty list leaves the value at
				// -1, so the scan repeats on every access.
				if (_maxDay == -1)
				{
					foreach (var element in rewards)
					{
						if (element.day > _maxDay)
						{
							_maxDay = element.day;
						}
					}
				}

				return _maxDay;
			}
		}

		public IEnumerable<DailyRewardsElement> getReward(int aDay)
		{
			if (aDay > MaxDay)
			{
				// Example with MaxDay 28: day 30 becomes 23, day 35 becomes 28 and day 36 becomes
				// 22, so later days cycle through days 22 to 28.
				aDay = aDay - 7 * (int)((aDay + 6 - MaxDay) / 7f);
			}

			// Several elements can share a day, and all of them are returned. The query is lazy
			// and is evaluated each time it is enumerated.
			return rewards.Where(a => a.day == aDay);
		}

		public string GetRewardSpriteIdByType(RewardType rewardType)
		{
			switch (rewardType)
			{
				case RewardType.Gem:
					return "dailyRewardSackOfGems";
				case RewardType.Coin:
					return "dailyRewardSackOfCoins";
				case RewardType.PowerUp:
					return "dailyRewardRandomPowerUp";
				case RewardType.PowerUps:
					return "dailyRewardPackPowerUps";
				case RewardType.Item:
					return "dailyRewardItem";
				case RewardType.XP:
					return "dailyRewardExp";
				default:
					return string.Empty;
			}
		}
	}
}
