/*
 * Placement identifier strings kept as constants so every caller shares one spelling.
 */
namespace Zalvevex
{
    public static class AdPlacements
    {
        /// <summary>
        /// Because these are const, their text is compiled into referencing code, so changing a
        /// value requires rebuilding every assembly that uses it.
        /// </summary>
        public const string defaultPlacement = "default";
        public const string initialOffer = "InitialOffer";
        public const string reviveAd = "Revive";
        public const string doubleAwards = "DoubleAwards";
        public const string doubleSC = "DoubleSC";
        public const string dailyReward = "DailyReward";
        public const string addQuest = "AddQuest";
        public const string interstitialStage1 = "InterstitialStage1";
        public const string interstitialStage2 = "InterstitialStage2";
        public const string interstitialStage3 = "InterstitialStage3";
    }
}
