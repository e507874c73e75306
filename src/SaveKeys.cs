/*
 * String constants naming stored values, each prefixed with "tbs." and grouped by dotted segments
 * such as rateUs, freeAwards or saveVersion. Because they are const, their text is compiled into
 * referencing code, so any edit needs those callers rebuilt. Changing a string also stops it from
 * matching values already stored under the old text.
 */
namespace Zalvevex
{
    public static class SaveKeys
    {
        public const string teamJoinRewardAvailable = "tbs.teamJoinRewardAvailable";
        public const string playerLevel = "tbs.playerLevel";
        public const string onboardingState = "tbs.onboardingState";
        public const string freeAwardsCounter = "tbs.freeAwards.counter";
        public const string freeAwardsAddedTime = "tbs.freeAwards.lastTimeAdded";
        public const string gameplayTutorialStep = "tbs.gameplaytutorial.step";

        public const string
            powerupTutorialCash =
                "tbs.powerupTutorialCash";

        public const string startingGameSate = "tbs.startingGameState";
        public const string unlockedTricks = "tbs.unlockedTricks";
        public const string newTrickTutorial = "tbs.newTrickTutorial";

        public const string initialOfferEndTime = "tbs.initialOfferEndTime";
        /// <summary>
        /// Local and cloud save versions sit under separate keys, so each version can be read and
        /// written independently of the other.
        /// </summary>
        public const string localSaveVersion = "tbs.saveVersion.local";
        public const string cloudSaveVersion = "tbs.saveVersion.cloud";
        public const string userAge = "tbs.userInfo.age";
        public const string userGender = "tbs.userInfo.gender";

        public const string notificationsEnabled = "tbs.notifications.enabled";

        public const string ratedUs = "tbs.rateUs.ratedUs";
        public const string lastRateUsShowDateTime = "tbs.rateUs.lastRateUsShowDateTime";

        public const string playerTotalRoundsCounter = "tbs.playerTotalRoundsCounter";

        public const string hasPlayerSetNickname = "tbs.hasPlayerSetNickname";
    }
}
