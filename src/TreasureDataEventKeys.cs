/*
 * Names the keys of the analytics event dictionaries that TreasureDataWrapper queues and logs as
 * key=value pairs. Each constant's text matches its field name, so a logged event reads the same
 * as the code that built it. Changing a value changes the column every event writes under it,
 * while the field name seen in code stays the same.
 */
namespace Zalvevex
{
    /// <summary>
    /// Column names of the analytics events.
    /// </summary>
    public static class TreasureDataEventKeys
    {
        /// <summary>
        /// The keys are listed in alphabetical order, so a new key goes where its name sorts and a
        /// second field with the same text is easy to spot.
        /// </summary>
        public const string adRevivedCount = "adRevivedCount";
        public const string adType = "adType";
        public const string arEnabled = "arEnabled";
        public const string ballId = "ballId";
        public const string bestScore = "bestScore";
        public const string bundleId = "bundleId";
        public const string category = "category";
        public const string characterName = "characterName";
        public const string contentName = "contentName";
        /// <summary>
        /// Its values are the content type constants in TreasureDataConsts.
        /// </summary>
        public const string contentType = "contentType";
        public const string cost = "cost";
        public const string detail = "detail";
        public const string duration = "duration";
        /// <summary>
        /// Holds one of the TreasureDataEventNames constants, which tells which kind of event a row
        /// is.
        /// </summary>
        public const string eventName = "eventName";
        public const string facebookDemo = "facebookDemo";
        public const string failCount = "failCount";
        public const string focusUseCount = "focusUseCount";
        public const string frenzyUsedCount = "frenzyUsedCount";
        public const string friends = "friends";
        public const string gameId = "gameId";
        /// <summary>
        /// Its values are the game type constants in TreasureDataConsts.
        /// </summary>
        public const string gameType = "gameType";
        public const string haircutId = "haircutId";
        public const string hcRevivedCost = "hcRevivedCost";
        public const string hcRevivedCount = "hcRevivedCount";
        public const string isDebug = "isDebug";
        public const string level = "level";
        public const string lifeUseCount = "lifeUseCount";
        public const string maxFrenzyMultipierObtained = "maxFrenzyMultipierObtained";
        public const string minFrenzyMultipierObtained = "minFrenzyMultipierObtained";
        public const string multipierUseCount = "multipierUseCount";
        public const string pantsId = "pantsId";
        public const string playerId = "playerId";
        public const string playerName = "playerName";
        public const string purchaseTime = "purchaseTime";
        public const string purchasingCurrency = "purchasingCurrency";
        public const string quantityBought = "quantityBought";
        public const string questId = "questId";
        public const string questName = "questName";
        public const string receipt = "receipt";
        public const string rewardHc = "rewardHc";
        public const string rewardSc = "rewardSc";
        public const string rewardXp = "rewardXp";
        public const string score = "score";
        public const string shirtId = "shirtId";
        public const string shoesId = "shoesId";
        public const string status = "status";
        public const string stepName = "stepName";
        public const string teamId = "teamId";
        public const string teamLeague = "teamLeague";
        public const string teamName = "teamName";
        public const string teamScore = "teamScore";
        public const string teamStars = "teamStars";
        public const string timeSpent = "timeSpent";
        public const string totalHc = "totalHc";
        public const string totalSc = "totalSc";
        public const string trickFailedType = "trickFailedType";
        public const string tricksCount = "tricksCount";
        public const string worldId = "worldId";
        public const string xp = "xp";
    }
}
