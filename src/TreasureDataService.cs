/*
 * Builds the column dictionaries for TreasureData analytics events: round end, Facebook
 * connection, quest completion, purchase, ad end and onboarding step. Every public Get method
 * clears its own reusable dictionary, fills it through private Collect helpers and returns that
 * same instance, so a caller must copy or use the result before the next call of that method. The
 * round-end path gathers state from the meta context, several singleton managers and the injected
 * services, and also records a revive purchase as a side effect. EndSession and SendEvents reach
 * the wrapper component or create a flag entity instead of building columns.
 */
using System;
using UnityEngine;
using Zenject;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;

namespace Zalvevex
{
	public class TreasureDataService
	{
		/// <summary>
		/// Prefixes that build derived column names: "enemy_" for the opposing team's columns and
		/// "reward_" for consumable quest rewards.
		/// </summary>
		static readonly string _enemyPrefix = "enemy_";
		static readonly string _rewardPrefix = "reward_";
		/// <summary>
		/// Enemy-side keys, computed once in the constructor from the team keys with "enemy_"
		/// prepended.
		/// </summary>
		readonly string _enemyLeague;
		readonly string _enemyScore;
		readonly string _enemyStars;
	
		/// <summary>
		/// Round counters are read as-is by the round-end collectors. Nothing in this class resets
		/// them, so whoever sets them owns their values between rounds.
		/// </summary>
		public int expGained;
		public int coinGained;
		public int lifeCount;
		public int focusCount;
		public int multiCount;

		private Contexts _contexts;

		/// <summary>
		/// This dictionary is reused for every round-end call. It is cleared at the start of
		/// GetRoundEndColumns because Dictionary.Add throws on a key left over from the previous
		/// call.
		/// </summary>
		private Dictionary<string, object> _roundColumns;

		/// <summary>
		/// Field injection by Zenject runs after the constructor, so these services are null inside
		/// the constructor and may be used only from the later Get calls.
		/// </summary>
		[Inject]
		readonly RoundStateService _roundStateService;

		[Inject]
		readonly ReviveService _reviveService;
		
		[Inject]
		readonly AnalyticsService _purchaseService;
		
		[Inject]
		readonly Zalvevex.AR.ARService _arService;

		private Dictionary<string, object> _fbColumns;

		private Dictionary<string, object> _questColumns;

		private Dictionary<string, object> _purchaseColumns;

		private Dictionary<string, object> _adEndColumns;

		private Dictionary<string, object> _onboardingColumns;

		protected TreasureDataService(Contexts contexts) {
			_contexts = contexts;

			_enemyLeague = _enemyPrefix + TreasureDataEventKeys.teamLeague;
			_enemyScore = _enemyPrefix + TreasureDataEventKeys.teamScore;
			_enemyStars = _enemyPrefix + TreasureDataEventKeys.teamStars;

			// The initial capacities only size each dictionary ahead of time; exceeding them just
			// grows the dictionary.
			_roundColumns = new Dictionary<string, object>(50);
			_fbColumns = new Dictionary<string, object>(4);
			_questColumns = new Dictionary<string, object>(12);
			_purchaseColumns = new Dictionary<string, object>(16);
			_adEndColumns = new Dictionary<string, object>(16);
			_onboardingColumns = new Dictionary<string, object>(6);
		}

		/// <summary>
		/// Returns without effect when the contexts, the meta context or the wrapper entity is
		/// missing, so it can be called before the wrapper exists.
		/// </summary>
		public void EndSession() {
			if (_contexts == null || _contexts.meta == null) return;
			if (_contexts.meta.treasureDataWrapperEntity == null) return;
			_contexts.meta.treasureDataWrapper.wrapper.EndSession();
		}

		public void SendEvents() {
			// Every call creates a new entity. The flag is not unique, so repeated calls leave
			// several flagged entities.
			_contexts.meta.CreateEntity().flagTreasureDataSendEvents = true;
		}

		/// <summary>
		/// The collectors run in a fixed order into one dictionary. Each key may be added only
		/// once, so two collectors writing the same key would make Add throw.
		/// </summary>
		public Dictionary<string, object> GetRoundEndColumns() {
			_roundColumns.Clear();

			CollectBasicColumns();
			CollectCommonColumns(_roundColumns);
			CollectARColumn();

			// The last match result may be null, and CollectTeamsColumns then adds no team columns
			// at all.
			var result = Manager<MatchManager>.Instance.LastMatchResultsUpdate;

			// This is called twice with the same result, first for the player's own team and then
			// for the opposing one, under different keys.
			CollectTeamsColumns(result, true);
			CollectTeamsColumns(result, false);
			CollectRoundEndColumns();
			CollectEquipmentColumns();
			CollectFrenzyColumns();
			CollectPowerUpColumns();

			return _roundColumns;
		}

		/// <summary>
		/// Fills only the Facebook columns; this event carries no common currency or level columns.
		/// </summary>
		public Dictionary<string, object> GetFBColumns(string data, string friends) {
			_fbColumns.Clear();

			CollectFbColumns(data, friends);

			return _fbColumns;
		}

		/// <summary>
		/// The quest columns go in first and the common columns are appended after them.
		/// </summary>
		public Dictionary<string, object> GetQuestColumns(QuestAwardInfo info) {
			_questColumns.Clear();

			CollectQuestColumns(info);
			CollectCommonColumns(_questColumns);

			return _questColumns;
		}

		/// <summary>
		/// The receipt is optional. When it is null, no receipt column is added.
		/// </summary>
		public Dictionary<string, object> GetPurchaseColumns(
			string contentType, string contentId, string bundleId, string purchasingCurrency,
			int quantityBought, float cost, PurchaseStatus status, 
			string receipt = null) {
			
			_purchaseColumns.Clear();

			CollectPurchaseColumns(contentType, contentId, bundleId, purchasingCurrency,
				quantityBought, cost, status, receipt);
			CollectCommonColumns(_purchaseColumns);

			return _purchaseColumns;
		}

		/// <summary>
		/// The ad-end event carries only its own columns plus the player id.
		/// </summary>
		public Dictionary<string, object> GetAdEndColumns(string id, string type, string status, string placement) {
			_adEndColumns.Clear();

			CollectAdEndColumns(id, type, status, placement);

			return _adEndColumns;
		}

		public Dictionary<string, object> GetOnboardingColumns(string stepName, int failCount, float timeSpent) {
			_onboardingColumns.Clear();

			CollectOnboardingColumns(stepName, failCount, timeSpent);

			return _onboardingColumns;
		}

		/// <summary>
		/// Adds the player id, currencies, level and the experience within the current level to the
		/// given dictionary, which must not already hold these keys.
		/// </summary>
		void CollectCommonColumns(Dictionary<string, object> columns) {
			columns.Add(TreasureDataEventKeys.playerId,		NotNullValue(Manager<UserManager>.Instance.UserId));
			columns.Add(TreasureDataEventKeys.totalHc,		NotNullValue(CurrencyManager.Gems));
			columns.Add(TreasureDataEventKeys.totalSc,			CurrencyManager.Coins);
			columns.Add(TreasureDataEventKeys.level,			ExperienceManager.Level);

			// The experience is counted from the start of the current level. Example: 1250 total
			// points with 1000 needed for the current level gives an xp of 250.
			int xp = ExperienceManager.Points - ExperienceManager.PointsForLevel(ExperienceManager.Level);

			columns.Add(TreasureDataEventKeys.xp,              	xp);
		}

		/// <summary>
		/// All of these columns, the event name included, are added only when a user is logged in;
		/// otherwise the round-end dictionary has no eventName.
		/// </summary>
		void CollectBasicColumns() {
			if (Manager<UserManager>.Instance.LoggedUser != null) {
				var user = Manager<UserManager>.Instance.LoggedUser;

				_roundColumns.Add(TreasureDataEventKeys.eventName,     TreasureDataEventNames.roundEnd);

				_roundColumns.Add(TreasureDataEventKeys.teamName,      	NotNullValue(user.TeamName));
				_roundColumns.Add(TreasureDataEventKeys.teamId,      	NotNullValue(user.TeamId));
				_roundColumns.Add(TreasureDataEventKeys.playerName,     NotNullValue(user.Name));
				_roundColumns.Add(TreasureDataEventKeys.bestScore,     	NotNullValue(user.HighScore));
			}
		}

		/// <summary>
		/// Adds league, score and stars for one side of the match, using the plain team keys when
		/// myTeam is true and the "enemy_" keys when it is false.
		/// </summary>
		void CollectTeamsColumns(Zalvevex.Http.CurrentMatchResult matchResult, bool myTeam) {
			if (matchResult != null) {
				// The second argument is !myTeam, so it is true when the opposing team's score is
				// requested.
				var teamScore = matchResult.GetTeamScore(
					Manager<TeamManager>.Instance.CurrentTeamId, !myTeam);

				string leagueKey = myTeam ? TreasureDataEventKeys.teamLeague : _enemyLeague;
				string scoreKey = myTeam ? TreasureDataEventKeys.teamScore : _enemyScore;
				string starsKey = myTeam ? TreasureDataEventKeys.teamStars : _enemyStars;

				// A null team score leaves all three columns of that side out.
				if (teamScore != null) {
				
					_roundColumns.Add(leagueKey, teamScore.LeagueId);
					_roundColumns.Add(scoreKey, teamScore.Score);
					_roundColumns.Add(starsKey, teamScore.Stars);
				}
			}
		}

		/// <summary>
		/// This reads the unique TrickHistory, RoundDuration, ReviveHCPurchaseCount,
		/// ConsumedRevives and CurrentFailReason components, so all of them must exist on the meta
		/// context by round end.
		/// </summary>
		public void CollectRoundEndColumns() {
			
			List<Zalvevex.Stats.TrickHistoryElement> trickHistory = _contexts.meta.trickHistory.detail;
			
			_roundColumns.Add(TreasureDataEventKeys.tricksCount,		trickHistory.Count);

			// The detail column holds the whole trick history component serialized to JSON by
			// JsonUtility, while tricksCount holds only the element count.
			var history = JsonUtility.ToJson(_contexts.meta.trickHistory);
			_roundColumns.Add(TreasureDataEventKeys.detail,		history);
			_roundColumns.Add(TreasureDataEventKeys.duration,		_contexts.meta.roundDuration.duration);

			int revivesBoughtCount = _contexts.meta.reviveHCPurchaseCount.value;
			_roundColumns.Add(TreasureDataEventKeys.hcRevivedCount,		revivesBoughtCount);

			// Revives that were not bought are counted as ad revives. Example: 3 consumed with 1
			// bought gives 2 ad revives.
			int revivesAdCount = _contexts.meta.consumedRevives.count - revivesBoughtCount;
			_roundColumns.Add(TreasureDataEventKeys.adRevivedCount,		revivesAdCount);

			// The cost is the sum of the per-revive prices for indexes 0 through bought minus 1.
			// Example: 2 bought gives GetPriceForRevive(0) plus GetPriceForRevive(1).
			int totalReviveCost = 0;
			for (int i = 0; i < revivesBoughtCount; i++) {
				totalReviveCost += _reviveService.GetPriceForRevive(i);
			}

			// Each call with at least one bought revive also records a purchase through the
			// analytics service, so building the round-end columns twice for one round records it
			// twice.
			if (revivesBoughtCount > 0) {
				_purchaseService.CreatePurchase(TreasureDataConsts.revive,
					TreasureDataConsts.revive, TreasureDataConsts.revive, CurrencyType.Gems.ToString(),
					revivesBoughtCount, totalReviveCost, PurchaseStatus.Completed, null);
			}
			
			_roundColumns.Add(TreasureDataEventKeys.hcRevivedCost,		totalReviveCost);

			_roundColumns.Add(TreasureDataEventKeys.trickFailedType,	_contexts.meta.currentFailReason.currentFailReason.ToString());

			_roundColumns.Add(TreasureDataEventKeys.score,			_roundStateService.PointsInLastRound());

			_roundColumns.Add(TreasureDataEventKeys.gameType,		TreasureDataConsts.endless);

			_roundColumns.Add(TreasureDataEventKeys.rewardXp,		expGained);
			_roundColumns.Add(TreasureDataEventKeys.rewardSc,		coinGained);
		}

		void CollectARColumn() {
			_roundColumns.Add(TreasureDataEventKeys.arEnabled,      _arService.IsAR);
		}

		/// <summary>
		/// Finds the smallest and largest frenzy levels used and reports each as a power of two.
		/// </summary>
		void CollectFrenzyColumns() {
			List<int> list = FocusManager.FrenzyHistory; 

			// min starts at the first element but max starts at 0. An empty history therefore
			// gives 0 and 0, which both report as 1.
			int min = list.Count > 0 ? list[0] : 0;
			int max = 0;

			foreach (var i in list) {
				max = Math.Max(max, i);
				min = Math.Min(min, i);
			}

			_roundColumns.Add(TreasureDataEventKeys.frenzyUsedCount,		FocusManager.FrenzyCount);

			// Example: a history of {2, 3} gives a min of 2 and a max of 3, reported as 1 << 3 = 8
			// and 1 << 2 = 4.
			_roundColumns.Add(TreasureDataEventKeys.maxFrenzyMultipierObtained, (1 << max));
			_roundColumns.Add(TreasureDataEventKeys.minFrenzyMultipierObtained,	(1 << min));
		}

		/// <summary>
		/// Reads the ids of the current world, the equipped appearance items in five categories and
		/// the equipped ball. Each lookup is dereferenced directly, so every slot must have an item
		/// equipped.
		/// </summary>
		void CollectEquipmentColumns() {
			_roundColumns.Add(TreasureDataEventKeys.worldId,		LocationManager.CurrentLocation.id);

			var appearanceManager = Manager<AppearanceManager>.Instance;

			_roundColumns.Add(TreasureDataEventKeys.characterName,		appearanceManager.EquippedItem(AppearanceAsset.AssetCategory.Body).Id);
			_roundColumns.Add(TreasureDataEventKeys.haircutId,		appearanceManager.EquippedItem(AppearanceAsset.AssetCategory.Hair).Id);
			_roundColumns.Add(TreasureDataEventKeys.shirtId,		appearanceManager.EquippedItem(AppearanceAsset.AssetCategory.Torso).Id);
			_roundColumns.Add(TreasureDataEventKeys.pantsId,		appearanceManager.EquippedItem(AppearanceAsset.AssetCategory.Legs).Id);
			_roundColumns.Add(TreasureDataEventKeys.shoesId,		appearanceManager.EquippedItem(AppearanceAsset.AssetCategory.Feet).Id);
			_roundColumns.Add(TreasureDataEventKeys.ballId,			BallController.Instance.EquippedBall.Id);
		}

		/// <summary>
		/// Reports the public power-up counters exactly as they stand when the round-end columns
		/// are built.
		/// </summary>
		void CollectPowerUpColumns() {
			_roundColumns.Add(TreasureDataEventKeys.multipierUseCount,		multiCount);
			_roundColumns.Add(TreasureDataEventKeys.focusUseCount,		focusCount);
			_roundColumns.Add(TreasureDataEventKeys.lifeUseCount,		lifeCount);
		}

		void CollectFbColumns(string data, string friends) {
			_fbColumns.Add(TreasureDataEventKeys.eventName,	TreasureDataEventNames.facebookConnected);
			_fbColumns.Add(TreasureDataEventKeys.playerId,		NotNullValue(Manager<UserManager>.Instance.UserId));
			// The Facebook data and friends strings are stored exactly as passed, without the
			// NotNullValue normalization used for the player id.
			_fbColumns.Add(TreasureDataEventKeys.facebookDemo,	data);
			_fbColumns.Add(TreasureDataEventKeys.friends,		friends);
		}

		/// <summary>
		/// The event name, quest id and name are always written; at most one reward column follows,
		/// chosen by the award type.
		/// </summary>
		void CollectQuestColumns(QuestAwardInfo result) {
            _questColumns.Add(TreasureDataEventKeys.eventName,      TreasureDataEventNames.questCompleted);

			_questColumns.Add(TreasureDataEventKeys.questId,		result.questId);

			_questColumns.Add(TreasureDataEventKeys.questName,		result.questName);

			// An award type other than these three cases adds no reward column.
			switch (result.type) {
				case "CoinsAward":
					_questColumns.Add(TreasureDataEventKeys.rewardSc,	result.amount);
					break;
				case "GemsAward":
					_questColumns.Add(TreasureDataEventKeys.rewardHc,	result.amount);
					break;
				case "ConsumableAward":
					// The column name is "reward_" followed by awardId without its first 16
					// characters; awardId must be at least 16 characters long or Substring throws.
					_questColumns.Add(_rewardPrefix + result.awardId.Substring(16), result.amount);
					break;
			}
		}

		void CollectPurchaseColumns(string contentType, string contentId,
			string bundleId, string purchasingCurrency,
			int quantityBought, float cost, PurchaseStatus status, 
			string receipt = null) {

			_purchaseColumns.Add(TreasureDataEventKeys.eventName,		TreasureDataEventNames.purchase);
			_purchaseColumns.Add(TreasureDataEventKeys.contentType,	contentType);
			_purchaseColumns.Add(TreasureDataEventKeys.contentName,	contentId);
			_purchaseColumns.Add(TreasureDataEventKeys.bundleId,		bundleId);
			_purchaseColumns.Add(TreasureDataEventKeys.purchasingCurrency,	purchasingCurrency);
			_purchaseColumns.Add(TreasureDataEventKeys.quantityBought,			quantityBought);
			_purchaseColumns.Add(TreasureDataEventKeys.cost,			cost);
			// The status is stored as its enum name. The game id comes from
			// Application.identifier, and the time is the current Unix time in seconds.
			_purchaseColumns.Add(TreasureDataEventKeys.status,		status.ToString());
			_purchaseColumns.Add(TreasureDataEventKeys.gameId,		Application.identifier);
			_purchaseColumns.Add(TreasureDataEventKeys.purchaseTime,	GetUnixTimestamp());
			_purchaseColumns.Add(TreasureDataEventKeys.isDebug,		GetIsDebug());

			if (receipt != null) {
				_purchaseColumns.Add(TreasureDataEventKeys.receipt, receipt);
			}
		}

		/// <summary>
		/// This always returns false, so the isDebug column is false on every purchase event.
		/// </summary>
		bool GetIsDebug() {
			return false;
		}

		/// <summary>
		/// Counts the seconds elapsed since 1970-01-01 UTC and truncates the result to an int.
		/// </summary>
		int GetUnixTimestamp() {
			var origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return (int) (DateTime.UtcNow - origin).TotalSeconds;
		}

		/// <summary>
		/// The placement argument is stored under the category key, not under a key of its own
		/// name.
		/// </summary>
		void CollectAdEndColumns(string id, string type, string status, string placement) {
            _adEndColumns.Add(TreasureDataEventKeys.eventName,      TreasureDataEventNames.adEnd);

			_adEndColumns.Add(TreasureDataEventKeys.playerId,      NotNullValue(Manager<UserManager>.Instance.UserId));
			_adEndColumns.Add(TreasureDataEventKeys.category,      placement);
			_adEndColumns.Add(TreasureDataEventKeys.adType,        type);
			_adEndColumns.Add(TreasureDataEventKeys.status,        status);
		}

		void CollectOnboardingColumns(string stepName, int failCount, float timeSpent) {
            _onboardingColumns.Add(TreasureDataEventKeys.eventName,      TreasureDataEventNames.onboardingStepCompleted);

			_onboardingColumns.Add(TreasureDataEventKeys.playerId,      NotNullValue(Manager<UserManager>.Instance.UserId));
			_onboardingColumns.Add(TreasureDataEventKeys.stepName,		stepName);
			_onboardingColumns.Add(TreasureDataEventKeys.failCount,	failCount);
			_onboardingColumns.Add(TreasureDataEventKeys.timeSpent,	timeSpent);
		}

		/// <summary>
		/// Turns a null or empty string into String.Empty and returns any other string unchanged.
		/// </summary>
		string NotNullValue(string value) {
			string normalizedValue = String.Empty;

			if (!String.IsNullOrEmpty(value)) {
				normalizedValue = value;
			}

			return normalizedValue;
		}

		/// <summary>
		/// The numeric overloads return their input unchanged, since the -1 is overwritten
		/// immediately.
		/// </summary>
		int NotNullValue(int value) {
			int normalizedValue = -1;
			normalizedValue = value;
			return normalizedValue;
		}

		long NotNullValue(long value) {
			long normalizedValue = -1;
			normalizedValue = value;
			return normalizedValue;
		}
	}
}
