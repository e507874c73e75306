/*
 * ScriptableObject asset that holds the game's config sections, one field per feature. Load
 * publishes this asset as the static Instance. GameInstaller calls Load before binding the asset
 * into the container, so code that reads GameConfig.Instance depends on that install having run.
 */
using UnityEngine;

namespace Zalvevex {
    [CreateAssetMenu]
    public class GameConfig : ScriptableObject {

		/// <summary>
		/// Stays null until Load runs, and a later Load call replaces it.
		/// </summary>
		public static GameConfig Instance { get; protected set; }

        public ExperienceConfig experienceConfig;
        public TrickConfig trickConfig;
        public AwardsConfig awardsConfig;
        public ReviveConfig reviveConfig;
        public InAppConfig inAppConfig;
        public AdConfig adConfig;
        public FreeAwardsConfig freeAwardsConfig;
        public DailyRewardsConfig dailyRewardsConfig;
        public GameStateConfig gameStateConfig;
        public TrickScriptConfig trickScriptConfig;
        public OnboardingConfig onboardingConfig;
        public LocationConfig locationConfig;
        public InitialOfferConfig initialOfferConfig;
        public LockSocialPanelConfig lockSocialPanelConfig;
        public CurrencyConfig currencyConfig;
        public PowerupConfig powerupConfig;
        public AnalyticsConfig analyticsConfig;
        public MatchConfig matchConfig;
        public NotificationConfig notificationConfig;
        public RateUsConfig rateUsConfig;
        public ConnectFBRewardConfig connectFbRewardConfig;
        public NetworkConfig networkConfig;
        public TeamJoinRewardConfig teamJoinRewardConfig;

        public void Load()
        {
			Instance = this;
        }

    }

	/// <summary>
	/// Marked serializable so its field can be edited in the inspector when it is a field of a
	/// serialized object.
	/// </summary>
	[System.Serializable]
	public class GeneralParameters
	{
        public int properGameTricksCount;
    }

}
