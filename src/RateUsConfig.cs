/*
 * Serializable rate-us thresholds; RemoteSettingsSystem can overwrite each field at runtime from
 * remote keys.
 */
using System;
namespace Zalvevex {
    [Serializable]
    public class RateUsConfig {
        public int minPlayerLevelForRateUs;
        public int minTricksInRoundForRateUsSuccess;
        public int minSuccessesForRateUs;
        public int timeDelayInSecondsBetweenRateUsPopups;
        public bool requireBeatingHighScoreForRateUs;	    
	}
}
