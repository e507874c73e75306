/*
 * Serializable limits: the award cap and the seconds needed per added award.
 */
using System;

namespace Zalvevex
{
    [Serializable]
    public class FreeAwardsConfig
    {
        public int maxNumberOfAwards;
        public int periodRequiredToAddOneAward;
    }
}
