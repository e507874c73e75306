/*
 * Serializable daily rewards settings with one integer, gemsForContinueStreakFactor.
 */
using System;

namespace Zalvevex
{
    [Serializable]
    public class DailyRewardsConfig
    {
        public int gemsForContinueStreakFactor;
    }
}
