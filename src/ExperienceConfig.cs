/*
 * Holds serializable experience tuning values; expCurve lists the points needed for each level by
 * index, so its last index is the highest level.
 */
using System.Collections.Generic;
using System;

namespace Zalvevex
{
	[Serializable]
	public class ExperienceConfig
	{
		public float expPerEndlessTrick;
		public float expBonusPerPerfectTrick;
		public int expLenghtBonusEveryTricks;
		public float expLenghtBonusAmount;
		public List<int> expCurve;

		public int MaxLevel
		{
			get
			{
				return expCurve.Count - 1;
			}
		}
	}
}
