/*
 * Serializable offer settings: the reminder duration in seconds and the reward ball name that
 * BallController looks up.
 */
using System;

namespace Zalvevex
{
    [Serializable]
    public class InitialOfferConfig
    {
        public int rewardReminderTimeout;
        public string rewardBallName;
    }
}
