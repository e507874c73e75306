/// <summary>
/// Holds one lazily built, cached matcher per Meta component, plus helpers that combine component
/// indices or matchers into new matchers. Each property checks its own static field. On the first
/// read it asks Entitas.Matcher&lt;MetaEntity&gt;.AllOf for a matcher over that single component
/// index from MetaComponentsLookup, attaches the lookup's component names, stores it, and returns
/// the stored object on every later read. Fields and properties pair up one to one and share no
/// other state, so reads can happen in any order. The four methods at the end build a fresh matcher
/// on each call and never touch the cache.
/// </summary>
public sealed class MetaMatcher {

    /// <summary>
    /// Backing cache for the property of the same name below. Every field starts null as a static
    /// reference, and only its own getter writes it. Fields written without an access modifier are
    /// private by C# default, so they have the same reach as the ones marked private.
    /// </summary>
    static Entitas.IMatcher<MetaEntity> _matcherAR;
    private static Entitas.IMatcher<MetaEntity> _matcherARListener;
    private static Entitas.IMatcher<MetaEntity> _matcherARRepositionListener;
    private static Entitas.IMatcher<MetaEntity> _matcherAdDisplaying;
    static Entitas.IMatcher<MetaEntity> _matcherAdEndData;
    static Entitas.IMatcher<MetaEntity> _matcherAdReady;
    private static Entitas.IMatcher<MetaEntity> _matcherAdStart;
    private static Entitas.IMatcher<MetaEntity> _matcherAlertQueueDirty;
    static Entitas.IMatcher<MetaEntity> _matcherBlockInterstitialAd;
    private static Entitas.IMatcher<MetaEntity> _matcherCheckNetworkStatus;
    static Entitas.IMatcher<MetaEntity> _matcherCheckVersion;
    static Entitas.IMatcher<MetaEntity> _matcherCloudSaveSyncCompleted;
    private static Entitas.IMatcher<MetaEntity> _matcherCoinsGainedInRound;
    private static Entitas.IMatcher<MetaEntity> _matcherConsecutiveSuccessfulRoundsForRateUs;
    private static Entitas.IMatcher<MetaEntity> _matcherConsumedRevives;
    private static Entitas.IMatcher<MetaEntity> _matcherConvertCurrencyRequest;
    private static Entitas.IMatcher<MetaEntity> _matcherCurrentFailReason;
    private static Entitas.IMatcher<MetaEntity> _matcherCurrentLocation;
    private static Entitas.IMatcher<MetaEntity> _matcherCurrentNetworkStatus;
    private static Entitas.IMatcher<MetaEntity> _matcherCurrentTrickTimings;
    private static Entitas.IMatcher<MetaEntity> _matcherCurrentTrickTimingsListener;
    private static Entitas.IMatcher<MetaEntity> _matcherDestroy;
    static Entitas.IMatcher<MetaEntity> _matcherDoubleCoinsAdRequest;
    static Entitas.IMatcher<MetaEntity> _matcherDoubleCoinsSuccess;
    static Entitas.IMatcher<MetaEntity> _matcherExperienceBuff;
    private static Entitas.IMatcher<MetaEntity> _matcherExperienceChange;
    static Entitas.IMatcher<MetaEntity> _matcherFacebookTD;
    private static Entitas.IMatcher<MetaEntity> _matcherFirstSession;
    private static Entitas.IMatcher<MetaEntity> _matcherFreeAwardsAddedTime;
    private static Entitas.IMatcher<MetaEntity> _matcherFreeAwardsCounter;
    private static Entitas.IMatcher<MetaEntity> _matcherFreeAwardsListener;
    static Entitas.IMatcher<MetaEntity> _matcherFriendsListElement;
    private static Entitas.IMatcher<MetaEntity> _matcherGameState;
    static Entitas.IMatcher<MetaEntity> _matcherGameStateListener;
    private static Entitas.IMatcher<MetaEntity> _matcherGameplayTutorialEventChain;
    private static Entitas.IMatcher<MetaEntity> _matcherGameplayTutorialStep;
    static Entitas.IMatcher<MetaEntity> _matcherInitialOfferReminder;
    static Entitas.IMatcher<MetaEntity> _matcherInitialOfferReminderEndTime;
    private static Entitas.IMatcher<MetaEntity> _matcherInitialOfferShowPopup;
    private static Entitas.IMatcher<MetaEntity> _matcherLastRateUsShowDateTime;
    private static Entitas.IMatcher<MetaEntity> _matcherMatchStatusChangedIsInBattle;
    private static Entitas.IMatcher<MetaEntity> _matcherMatchStatusChangedNotInBattle;
    private static Entitas.IMatcher<MetaEntity> _matcherMatchStatusListener;
    private static Entitas.IMatcher<MetaEntity> _matcherNetworkStatusListener;
    static Entitas.IMatcher<MetaEntity> _matcherNewTrickTutorial;
    private static Entitas.IMatcher<MetaEntity> _matcherNewTrickTutorialReady;
    private static Entitas.IMatcher<MetaEntity> _matcherNotificationRegister;
    private static Entitas.IMatcher<MetaEntity> _matcherNotificationState;
    private static Entitas.IMatcher<MetaEntity> _matcherNotificationStateListener;
    private static Entitas.IMatcher<MetaEntity> _matcherOnboardingState;
    private static Entitas.IMatcher<MetaEntity> _matcherOnboardingStats;
    static Entitas.IMatcher<MetaEntity> _matcherPlayerExperience;
    private static Entitas.IMatcher<MetaEntity> _matcherPlayerLevel;
    static Entitas.IMatcher<MetaEntity> _matcherPlayerTotalRoundsCounter;
    private static Entitas.IMatcher<MetaEntity> _matcherPoorNetwork;
    private static Entitas.IMatcher<MetaEntity> _matcherPoorNetworkListener;
    static Entitas.IMatcher<MetaEntity> _matcherPowerupTutorialCash;
    private static Entitas.IMatcher<MetaEntity> _matcherPowerupTutorialStep;
    private static Entitas.IMatcher<MetaEntity> _matcherPurchaseStatus;
    static Entitas.IMatcher<MetaEntity> _matcherQuestAward;
    private static Entitas.IMatcher<MetaEntity> _matcherRequestARReposition;
    private static Entitas.IMatcher<MetaEntity> _matcherRequestFreeAward;
    private static Entitas.IMatcher<MetaEntity> _matcherRequestFriendsListUpdate;
    private static Entitas.IMatcher<MetaEntity> _matcherRestartGame;
    static Entitas.IMatcher<MetaEntity> _matcherReviveAdRequest;
    static Entitas.IMatcher<MetaEntity> _matcherReviveCountdown;
    static Entitas.IMatcher<MetaEntity> _matcherReviveHCPurchaseCount;
    static Entitas.IMatcher<MetaEntity> _matcherReviveHCPurchaseRequest;
    static Entitas.IMatcher<MetaEntity> _matcherReviveListener;
    static Entitas.IMatcher<MetaEntity> _matcherReviveState;
    static Entitas.IMatcher<MetaEntity> _matcherRoundDuration;
    static Entitas.IMatcher<MetaEntity> _matcherRoundFinishedEventQueue;
    static Entitas.IMatcher<MetaEntity> _matcherRoundStartEventChain;
    static Entitas.IMatcher<MetaEntity> _matcherRoundState;
    static Entitas.IMatcher<MetaEntity> _matcherRoundStateListener;
    private static Entitas.IMatcher<MetaEntity> _matcherSaveRequest;
    static Entitas.IMatcher<MetaEntity> _matcherScrollShopPanel;
    private static Entitas.IMatcher<MetaEntity> _matcherShowOutdatedVersionPopup;
    private static Entitas.IMatcher<MetaEntity> _matcherShowTrickTimingsIndicator;
    private static Entitas.IMatcher<MetaEntity> _matcherShowTrickTimingsIndicatorListener;
    private static Entitas.IMatcher<MetaEntity> _matcherTalkingHeadDisplayed;
    private static Entitas.IMatcher<MetaEntity> _matcherTalkingHeadRequest;
    private static Entitas.IMatcher<MetaEntity> _matcherTeamJoined;
    static Entitas.IMatcher<MetaEntity> _matcherTeamJoinedRewardAvailable;
    static Entitas.IMatcher<MetaEntity> _matcherTeamStateUpdate;
    private static Entitas.IMatcher<MetaEntity> _matcherTreasureDataEvent;
    static Entitas.IMatcher<MetaEntity> _matcherTreasureDataSendEvents;
    private static Entitas.IMatcher<MetaEntity> _matcherTreasureDataWrapper;
    static Entitas.IMatcher<MetaEntity> _matcherTrickHistory;
    private static Entitas.IMatcher<MetaEntity> _matcherTrickIndicator;
    private static Entitas.IMatcher<MetaEntity> _matcherTrickStrategyOverride;
    private static Entitas.IMatcher<MetaEntity> _matcherUnlockedTrickCache;
    private static Entitas.IMatcher<MetaEntity> _matcherUnlockedTrick;
    private static Entitas.IMatcher<MetaEntity> _matcherUnlockedTrickListener;
    private static Entitas.IMatcher<MetaEntity> _matcherUpdateMatchesUi;
    static Entitas.IMatcher<MetaEntity> _matcherVersionInfo;
    static Entitas.IMatcher<MetaEntity> _matcherWasLastRoundOnboarding;

    /// <summary>
    /// Matches every Meta entity that has the AR component, whatever else it carries. It is exposed
    /// as IMatcher rather than the all-of interface, so callers cannot chain AnyOf or NoneOf onto
    /// this shared instance without a cast.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> AR {
        get {
            // The null test is the only trigger for construction. The first read builds the
            // matcher, and every later read skips straight to the return with the same object.
            if (_matcherAR == null) {
                // AllOf returns an interface type, so the cast to the concrete Matcher<MetaEntity>
                // is needed to reach the componentNames field set on the next line.
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.AR);
                // Attaching the lookup's name table lets the matcher describe itself by component
                // name rather than by bare index when printed or logged.
                matcher.componentNames = MetaComponentsLookup.componentNames;
                // The field is assigned only after the names are attached, so a stored matcher is
                // never left without them.
                _matcherAR = matcher;
            }

            return _matcherAR;
        }
    }

    /// <summary>
    /// Same lazy pattern for the ARListener component. The getter names its own field three times.
    /// When a block is copied for a new component, all three uses and the lookup constant must
    /// change, or the property returns another component's matcher or rebuilds it on each read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ARListener {
        get {
            if (_matcherARListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ARListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherARListener = matcher;
            }

            return _matcherARListener;
        }
    }

    /// <summary>
    /// Built once, then the stored matcher for ARRepositionListener is handed back. A Meta
    /// context's GetGroup given this matcher collects the entities that currently have that
    /// component and drops them when it is removed.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ARRepositionListener {
        get {
            if (_matcherARRepositionListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ARRepositionListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherARRepositionListener = matcher;
            }

            return _matcherARRepositionListener;
        }
    }

    /// <summary>
    /// Matcher for entities with the AdDisplaying component. The index comes from
    /// MetaComponentsLookup.AdDisplaying, so this class and the lookup must describe the same
    /// component set.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> AdDisplaying {
        get {
            if (_matcherAdDisplaying == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.AdDisplaying);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherAdDisplaying = matcher;
            }

            return _matcherAdDisplaying;
        }
    }

    /// <summary>
    /// Returns the cached AdEndData matcher. Because later reads return the identical object, two
    /// callers comparing the matchers they received by reference will see them as equal.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> AdEndData {
        get {
            if (_matcherAdEndData == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.AdEndData);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherAdEndData = matcher;
            }

            return _matcherAdEndData;
        }
    }

    /// <summary>
    /// Lazily created AdReady matcher. Merely loading MetaMatcher builds nothing; the matcher
    /// exists only after the first read of this property.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> AdReady {
        get {
            if (_matcherAdReady == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.AdReady);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherAdReady = matcher;
            }

            return _matcherAdReady;
        }
    }

    /// <summary>
    /// Single-index all-of matcher for AdStart: an entity matches as soon as it has this component,
    /// regardless of any other components it holds.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> AdStart {
        get {
            if (_matcherAdStart == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.AdStart);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherAdStart = matcher;
            }

            return _matcherAdStart;
        }
    }

    /// <summary>
    /// Cached matcher for AlertQueueDirty. The stored instance is shared by every caller, so
    /// changing anything on it, such as its componentNames, would change it for all of them.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> AlertQueueDirty {
        get {
            if (_matcherAlertQueueDirty == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.AlertQueueDirty);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherAlertQueueDirty = matcher;
            }

            return _matcherAlertQueueDirty;
        }
    }

    /// <summary>
    /// Matcher for BlockInterstitialAd. To require a second component as well, pass this property
    /// together with another one to the AllOf helper at the end of the class instead of altering
    /// this instance.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> BlockInterstitialAd {
        get {
            if (_matcherBlockInterstitialAd == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.BlockInterstitialAd);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherBlockInterstitialAd = matcher;
            }

            return _matcherBlockInterstitialAd;
        }
    }

    /// <summary>
    /// Lazily built CheckNetworkStatus matcher. It can also feed a Meta context's collector, which
    /// then records entities as this component is added to them.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CheckNetworkStatus {
        get {
            if (_matcherCheckNetworkStatus == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CheckNetworkStatus);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCheckNetworkStatus = matcher;
            }

            return _matcherCheckNetworkStatus;
        }
    }

    /// <summary>
    /// Matcher for entities carrying CheckVersion. Nothing in the class ever resets the field to
    /// null, so the first instance lives for the rest of the program.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CheckVersion {
        get {
            if (_matcherCheckVersion == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CheckVersion);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCheckVersion = matcher;
            }

            return _matcherCheckVersion;
        }
    }

    /// <summary>
    /// Cached matcher for CloudSaveSyncCompleted. The same cast-then-name sequence as AR applies:
    /// without the cast, the componentNames assignment would not compile against the interface
    /// type.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CloudSaveSyncCompleted {
        get {
            if (_matcherCloudSaveSyncCompleted == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CloudSaveSyncCompleted);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCloudSaveSyncCompleted = matcher;
            }

            return _matcherCloudSaveSyncCompleted;
        }
    }

    /// <summary>
    /// Matcher for CoinsGainedInRound. An entity leaves any group built on this matcher when the
    /// component is removed, and it rejoins if the component is added back.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CoinsGainedInRound {
        get {
            if (_matcherCoinsGainedInRound == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CoinsGainedInRound);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCoinsGainedInRound = matcher;
            }

            return _matcherCoinsGainedInRound;
        }
    }

    /// <summary>
    /// Lazily created matcher for ConsecutiveSuccessfulRoundsForRateUs. The property name, the
    /// field name and the lookup constant all share this name, and keeping them identical is what
    /// ties this getter to the right index.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ConsecutiveSuccessfulRoundsForRateUs {
        get {
            if (_matcherConsecutiveSuccessfulRoundsForRateUs == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ConsecutiveSuccessfulRoundsForRateUs);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherConsecutiveSuccessfulRoundsForRateUs = matcher;
            }

            return _matcherConsecutiveSuccessfulRoundsForRateUs;
        }
    }

    /// <summary>
    /// Matcher for ConsumedRevives. Its declared type is IMatcher, so NoneOf cannot be chained onto
    /// this shared object without a cast; compound conditions belong in the helpers at the end.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ConsumedRevives {
        get {
            if (_matcherConsumedRevives == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ConsumedRevives);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherConsumedRevives = matcher;
            }

            return _matcherConsumedRevives;
        }
    }

    /// <summary>
    /// Returns the one cached ConvertCurrencyRequest matcher, creating it on the first read only.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ConvertCurrencyRequest {
        get {
            if (_matcherConvertCurrencyRequest == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ConvertCurrencyRequest);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherConvertCurrencyRequest = matcher;
            }

            return _matcherConvertCurrencyRequest;
        }
    }

    /// <summary>
    /// Single-component matcher for CurrentFailReason. With just one index in the all-of set,
    /// matching reduces to whether the entity has that component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CurrentFailReason {
        get {
            if (_matcherCurrentFailReason == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CurrentFailReason);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCurrentFailReason = matcher;
            }

            return _matcherCurrentFailReason;
        }
    }

    /// <summary>
    /// Cached matcher for CurrentLocation. Reads in any order are independent, because each
    /// property touches only its own field.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CurrentLocation {
        get {
            if (_matcherCurrentLocation == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CurrentLocation);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCurrentLocation = matcher;
            }

            return _matcherCurrentLocation;
        }
    }

    /// <summary>
    /// Matcher for CurrentNetworkStatus. For example, AnyOf(PoorNetwork, CurrentNetworkStatus) from
    /// the helpers below matches entities with either component, while this property alone needs
    /// only this one.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CurrentNetworkStatus {
        get {
            if (_matcherCurrentNetworkStatus == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CurrentNetworkStatus);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCurrentNetworkStatus = matcher;
            }

            return _matcherCurrentNetworkStatus;
        }
    }

    /// <summary>
    /// Lazily built matcher for CurrentTrickTimings. A context group obtained with it tracks every
    /// entity that currently has the component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CurrentTrickTimings {
        get {
            if (_matcherCurrentTrickTimings == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CurrentTrickTimings);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCurrentTrickTimings = matcher;
            }

            return _matcherCurrentTrickTimings;
        }
    }

    /// <summary>
    /// Matcher for CurrentTrickTimingsListener. AllOf(CurrentTrickTimings,
    /// CurrentTrickTimingsListener) through the helper below would match only entities holding both
    /// components of the pair.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> CurrentTrickTimingsListener {
        get {
            if (_matcherCurrentTrickTimingsListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.CurrentTrickTimingsListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherCurrentTrickTimingsListener = matcher;
            }

            return _matcherCurrentTrickTimingsListener;
        }
    }

    /// <summary>
    /// Cached matcher for the Destroy component. It matches any entity that has the component,
    /// whatever else is on that entity.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> Destroy {
        get {
            if (_matcherDestroy == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.Destroy);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }

    /// <summary>
    /// Matcher for DoubleCoinsAdRequest. The first read pays for construction; every later read is
    /// just a null check and a field load.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> DoubleCoinsAdRequest {
        get {
            if (_matcherDoubleCoinsAdRequest == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.DoubleCoinsAdRequest);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherDoubleCoinsAdRequest = matcher;
            }

            return _matcherDoubleCoinsAdRequest;
        }
    }

    /// <summary>
    /// Returns the shared DoubleCoinsSuccess matcher. Callers receive the same reference, so
    /// changes made through a cast would be visible to everyone.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> DoubleCoinsSuccess {
        get {
            if (_matcherDoubleCoinsSuccess == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.DoubleCoinsSuccess);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherDoubleCoinsSuccess = matcher;
            }

            return _matcherDoubleCoinsSuccess;
        }
    }

    /// <summary>
    /// Lazily created ExperienceBuff matcher, named through MetaComponentsLookup.componentNames for
    /// readable output.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ExperienceBuff {
        get {
            if (_matcherExperienceBuff == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ExperienceBuff);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherExperienceBuff = matcher;
            }

            return _matcherExperienceBuff;
        }
    }

    /// <summary>
    /// Matcher for ExperienceChange. Its index must be a valid MetaComponentsLookup constant for
    /// the Meta context that the matcher is used with.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ExperienceChange {
        get {
            if (_matcherExperienceChange == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ExperienceChange);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherExperienceChange = matcher;
            }

            return _matcherExperienceChange;
        }
    }

    /// <summary>
    /// Cached matcher for the component whose lookup constant shares this property's name. It
    /// follows the same build-once, return-stored pattern as every other property here.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> FacebookTD {
        get {
            if (_matcherFacebookTD == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.FacebookTD);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherFacebookTD = matcher;
            }

            return _matcherFacebookTD;
        }
    }

    /// <summary>
    /// Matcher for FirstSession. It builds nothing until the first read, then keeps returning that
    /// single instance.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> FirstSession {
        get {
            if (_matcherFirstSession == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.FirstSession);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherFirstSession = matcher;
            }

            return _matcherFirstSession;
        }
    }

    /// <summary>
    /// Single-index matcher for FreeAwardsAddedTime. An entity with this component matches even if
    /// it also carries unrelated components.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> FreeAwardsAddedTime {
        get {
            if (_matcherFreeAwardsAddedTime == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.FreeAwardsAddedTime);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherFreeAwardsAddedTime = matcher;
            }

            return _matcherFreeAwardsAddedTime;
        }
    }

    /// <summary>
    /// Cached FreeAwardsCounter matcher. Copying this block for a new component requires renaming
    /// the field in all three places in the getter as well as the lookup constant.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> FreeAwardsCounter {
        get {
            if (_matcherFreeAwardsCounter == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.FreeAwardsCounter);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherFreeAwardsCounter = matcher;
            }

            return _matcherFreeAwardsCounter;
        }
    }

    /// <summary>
    /// Matcher for FreeAwardsListener. Pairing it with FreeAwardsCounter in the AllOf helper would
    /// match only entities that carry both.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> FreeAwardsListener {
        get {
            if (_matcherFreeAwardsListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.FreeAwardsListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherFreeAwardsListener = matcher;
            }

            return _matcherFreeAwardsListener;
        }
    }

    /// <summary>
    /// Lazily built FriendsListElement matcher, suitable for GetGroup on a Meta context to collect
    /// every entity with this component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> FriendsListElement {
        get {
            if (_matcherFriendsListElement == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.FriendsListElement);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherFriendsListElement = matcher;
            }

            return _matcherFriendsListElement;
        }
    }

    /// <summary>
    /// Matcher for GameState. The stored object is returned unchanged on each read, so no caller
    /// ever receives a partly set up matcher.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> GameState {
        get {
            if (_matcherGameState == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.GameState);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherGameState = matcher;
            }

            return _matcherGameState;
        }
    }

    /// <summary>
    /// Cached GameStateListener matcher. AllOf(GameState, GameStateListener) through the helper
    /// below would match only entities that hold both components.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> GameStateListener {
        get {
            if (_matcherGameStateListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.GameStateListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherGameStateListener = matcher;
            }

            return _matcherGameStateListener;
        }
    }

    /// <summary>
    /// Matcher for GameplayTutorialEventChain. Its exposure as IMatcher keeps callers from adding
    /// any-of or none-of conditions to the shared cached copy.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> GameplayTutorialEventChain {
        get {
            if (_matcherGameplayTutorialEventChain == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.GameplayTutorialEventChain);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherGameplayTutorialEventChain = matcher;
            }

            return _matcherGameplayTutorialEventChain;
        }
    }

    /// <summary>
    /// Returns the GameplayTutorialStep matcher, constructing it on the first read and reusing it
    /// afterwards.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> GameplayTutorialStep {
        get {
            if (_matcherGameplayTutorialStep == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.GameplayTutorialStep);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherGameplayTutorialStep = matcher;
            }

            return _matcherGameplayTutorialStep;
        }
    }

    /// <summary>
    /// Matcher for InitialOfferReminder. An entity drops out of groups built on it as soon as this
    /// component is removed.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> InitialOfferReminder {
        get {
            if (_matcherInitialOfferReminder == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.InitialOfferReminder);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherInitialOfferReminder = matcher;
            }

            return _matcherInitialOfferReminder;
        }
    }

    /// <summary>
    /// Cached matcher for InitialOfferReminderEndTime. It matches independently of
    /// InitialOfferReminder; requiring both needs the AllOf helper.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> InitialOfferReminderEndTime {
        get {
            if (_matcherInitialOfferReminderEndTime == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.InitialOfferReminderEndTime);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherInitialOfferReminderEndTime = matcher;
            }

            return _matcherInitialOfferReminderEndTime;
        }
    }

    /// <summary>
    /// Lazily created InitialOfferShowPopup matcher with the lookup's names attached before it is
    /// stored.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> InitialOfferShowPopup {
        get {
            if (_matcherInitialOfferShowPopup == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.InitialOfferShowPopup);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherInitialOfferShowPopup = matcher;
            }

            return _matcherInitialOfferShowPopup;
        }
    }

    /// <summary>
    /// Matcher for LastRateUsShowDateTime. Nothing clears the cache, so the instance persists
    /// across every later read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> LastRateUsShowDateTime {
        get {
            if (_matcherLastRateUsShowDateTime == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.LastRateUsShowDateTime);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherLastRateUsShowDateTime = matcher;
            }

            return _matcherLastRateUsShowDateTime;
        }
    }

    /// <summary>
    /// Matcher for MatchStatusChangedIsInBattle. It is separate from the NotInBattle matcher below;
    /// to react to either, combine them with the AnyOf helper.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> MatchStatusChangedIsInBattle {
        get {
            if (_matcherMatchStatusChangedIsInBattle == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.MatchStatusChangedIsInBattle);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherMatchStatusChangedIsInBattle = matcher;
            }

            return _matcherMatchStatusChangedIsInBattle;
        }
    }

    /// <summary>
    /// Cached MatchStatusChangedNotInBattle matcher. AnyOf(MatchStatusChangedIsInBattle,
    /// MatchStatusChangedNotInBattle) would match entities carrying either component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> MatchStatusChangedNotInBattle {
        get {
            if (_matcherMatchStatusChangedNotInBattle == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.MatchStatusChangedNotInBattle);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherMatchStatusChangedNotInBattle = matcher;
            }

            return _matcherMatchStatusChangedNotInBattle;
        }
    }

    /// <summary>
    /// Matcher for MatchStatusListener, built once and then returned as the same object.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> MatchStatusListener {
        get {
            if (_matcherMatchStatusListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.MatchStatusListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherMatchStatusListener = matcher;
            }

            return _matcherMatchStatusListener;
        }
    }

    /// <summary>
    /// Lazily built NetworkStatusListener matcher. It matches on this component alone, not on
    /// CurrentNetworkStatus.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> NetworkStatusListener {
        get {
            if (_matcherNetworkStatusListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.NetworkStatusListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherNetworkStatusListener = matcher;
            }

            return _matcherNetworkStatusListener;
        }
    }

    /// <summary>
    /// Matcher for NewTrickTutorial. A collector created from it on a Meta context records entities
    /// when the component is added.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> NewTrickTutorial {
        get {
            if (_matcherNewTrickTutorial == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.NewTrickTutorial);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherNewTrickTutorial = matcher;
            }

            return _matcherNewTrickTutorial;
        }
    }

    /// <summary>
    /// Cached NewTrickTutorialReady matcher. Requiring NewTrickTutorial as well means passing both
    /// properties to the AllOf helper.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> NewTrickTutorialReady {
        get {
            if (_matcherNewTrickTutorialReady == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.NewTrickTutorialReady);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherNewTrickTutorialReady = matcher;
            }

            return _matcherNewTrickTutorialReady;
        }
    }

    /// <summary>
    /// Matcher for NotificationRegister. Its getter touches only its own field, so reading it never
    /// affects another property's cache.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> NotificationRegister {
        get {
            if (_matcherNotificationRegister == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.NotificationRegister);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherNotificationRegister = matcher;
            }

            return _matcherNotificationRegister;
        }
    }

    /// <summary>
    /// Single-index matcher for NotificationState, named with the shared lookup table.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> NotificationState {
        get {
            if (_matcherNotificationState == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.NotificationState);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherNotificationState = matcher;
            }

            return _matcherNotificationState;
        }
    }

    /// <summary>
    /// Matcher for NotificationStateListener. AllOf(NotificationState, NotificationStateListener)
    /// would narrow the match to entities with both components.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> NotificationStateListener {
        get {
            if (_matcherNotificationStateListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.NotificationStateListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherNotificationStateListener = matcher;
            }

            return _matcherNotificationStateListener;
        }
    }

    /// <summary>
    /// Cached OnboardingState matcher, created on the first read and identical on every later read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> OnboardingState {
        get {
            if (_matcherOnboardingState == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.OnboardingState);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherOnboardingState = matcher;
            }

            return _matcherOnboardingState;
        }
    }

    /// <summary>
    /// Matcher for OnboardingStats. It is independent of OnboardingState even though the names are
    /// close; a mismatched lookup constant here would silently match the wrong component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> OnboardingStats {
        get {
            if (_matcherOnboardingStats == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.OnboardingStats);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherOnboardingStats = matcher;
            }

            return _matcherOnboardingStats;
        }
    }

    /// <summary>
    /// Lazily created PlayerExperience matcher. Groups built from it hold every Meta entity with
    /// this component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PlayerExperience {
        get {
            if (_matcherPlayerExperience == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PlayerExperience);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPlayerExperience = matcher;
            }

            return _matcherPlayerExperience;
        }
    }

    /// <summary>
    /// Matcher for PlayerLevel. Exposed only as IMatcher, so the shared instance cannot gain extra
    /// conditions through normal calls.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PlayerLevel {
        get {
            if (_matcherPlayerLevel == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PlayerLevel);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPlayerLevel = matcher;
            }

            return _matcherPlayerLevel;
        }
    }

    /// <summary>
    /// Cached PlayerTotalRoundsCounter matcher. It follows the same null-check, cast, name, store
    /// sequence as AR.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PlayerTotalRoundsCounter {
        get {
            if (_matcherPlayerTotalRoundsCounter == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PlayerTotalRoundsCounter);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPlayerTotalRoundsCounter = matcher;
            }

            return _matcherPlayerTotalRoundsCounter;
        }
    }

    /// <summary>
    /// Matcher for PoorNetwork. AnyOf(PoorNetwork, CurrentNetworkStatus) from the helpers matches
    /// entities with either component or both.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PoorNetwork {
        get {
            if (_matcherPoorNetwork == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PoorNetwork);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPoorNetwork = matcher;
            }

            return _matcherPoorNetwork;
        }
    }

    /// <summary>
    /// Matcher for PoorNetworkListener, returned as the same cached object after its first
    /// construction.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PoorNetworkListener {
        get {
            if (_matcherPoorNetworkListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PoorNetworkListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPoorNetworkListener = matcher;
            }

            return _matcherPoorNetworkListener;
        }
    }

    /// <summary>
    /// Lazily built PowerupTutorialCash matcher. It matches any entity holding this component,
    /// whatever else it holds.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PowerupTutorialCash {
        get {
            if (_matcherPowerupTutorialCash == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PowerupTutorialCash);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPowerupTutorialCash = matcher;
            }

            return _matcherPowerupTutorialCash;
        }
    }

    /// <summary>
    /// Matcher for PowerupTutorialStep. Renaming this component means updating the property, its
    /// backing field and the lookup constant together.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PowerupTutorialStep {
        get {
            if (_matcherPowerupTutorialStep == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PowerupTutorialStep);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPowerupTutorialStep = matcher;
            }

            return _matcherPowerupTutorialStep;
        }
    }

    /// <summary>
    /// Cached PurchaseStatus matcher. An entity leaves groups built on it when the component is
    /// removed.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> PurchaseStatus {
        get {
            if (_matcherPurchaseStatus == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.PurchaseStatus);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherPurchaseStatus = matcher;
            }

            return _matcherPurchaseStatus;
        }
    }

    /// <summary>
    /// Matcher for QuestAward, built on the first read and stored for every later caller.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> QuestAward {
        get {
            if (_matcherQuestAward == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.QuestAward);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherQuestAward = matcher;
            }

            return _matcherQuestAward;
        }
    }

    /// <summary>
    /// Matcher for RequestARReposition. It is independent of the AR and ARRepositionListener
    /// matchers; combining them requires the helpers below.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RequestARReposition {
        get {
            if (_matcherRequestARReposition == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RequestARReposition);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRequestARReposition = matcher;
            }

            return _matcherRequestARReposition;
        }
    }

    /// <summary>
    /// Lazily created RequestFreeAward matcher, named through the lookup's shared name table.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RequestFreeAward {
        get {
            if (_matcherRequestFreeAward == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RequestFreeAward);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRequestFreeAward = matcher;
            }

            return _matcherRequestFreeAward;
        }
    }

    /// <summary>
    /// Matcher for RequestFriendsListUpdate. A Meta context's collector built on it notes entities
    /// as this component is added.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RequestFriendsListUpdate {
        get {
            if (_matcherRequestFriendsListUpdate == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RequestFriendsListUpdate);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRequestFriendsListUpdate = matcher;
            }

            return _matcherRequestFriendsListUpdate;
        }
    }

    /// <summary>
    /// Cached RestartGame matcher. Later reads return the identical instance, so reference checks
    /// between callers hold.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RestartGame {
        get {
            if (_matcherRestartGame == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RestartGame);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRestartGame = matcher;
            }

            return _matcherRestartGame;
        }
    }

    /// <summary>
    /// Matcher for ReviveAdRequest. It checks only for this component and ignores every other
    /// revive-related component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ReviveAdRequest {
        get {
            if (_matcherReviveAdRequest == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ReviveAdRequest);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherReviveAdRequest = matcher;
            }

            return _matcherReviveAdRequest;
        }
    }

    /// <summary>
    /// Matcher for ReviveCountdown. AllOf(ReviveState, ReviveCountdown) through the helper would
    /// match only entities having both.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ReviveCountdown {
        get {
            if (_matcherReviveCountdown == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ReviveCountdown);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherReviveCountdown = matcher;
            }

            return _matcherReviveCountdown;
        }
    }

    /// <summary>
    /// Lazily built ReviveHCPurchaseCount matcher, stored after its names are attached.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ReviveHCPurchaseCount {
        get {
            if (_matcherReviveHCPurchaseCount == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ReviveHCPurchaseCount);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherReviveHCPurchaseCount = matcher;
            }

            return _matcherReviveHCPurchaseCount;
        }
    }

    /// <summary>
    /// Matcher for ReviveHCPurchaseRequest. Its field is private, so the only way to obtain the
    /// instance is through this getter.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ReviveHCPurchaseRequest {
        get {
            if (_matcherReviveHCPurchaseRequest == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ReviveHCPurchaseRequest);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherReviveHCPurchaseRequest = matcher;
            }

            return _matcherReviveHCPurchaseRequest;
        }
    }

    /// <summary>
    /// Cached ReviveListener matcher. It matches entities with this component regardless of
    /// ReviveState.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ReviveListener {
        get {
            if (_matcherReviveListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ReviveListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherReviveListener = matcher;
            }

            return _matcherReviveListener;
        }
    }

    /// <summary>
    /// Matcher for ReviveState, constructed once and returned unchanged on each later read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ReviveState {
        get {
            if (_matcherReviveState == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ReviveState);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherReviveState = matcher;
            }

            return _matcherReviveState;
        }
    }

    /// <summary>
    /// Matcher for RoundDuration. Groups built from it contain every Meta entity that has this
    /// component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RoundDuration {
        get {
            if (_matcherRoundDuration == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RoundDuration);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRoundDuration = matcher;
            }

            return _matcherRoundDuration;
        }
    }

    /// <summary>
    /// Lazily created RoundFinishedEventQueue matcher. It is exposed as IMatcher, so the shared
    /// instance cannot have conditions chained onto it.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RoundFinishedEventQueue {
        get {
            if (_matcherRoundFinishedEventQueue == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RoundFinishedEventQueue);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRoundFinishedEventQueue = matcher;
            }

            return _matcherRoundFinishedEventQueue;
        }
    }

    /// <summary>
    /// Matcher for RoundStartEventChain, built with a single all-of index and reused afterwards.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RoundStartEventChain {
        get {
            if (_matcherRoundStartEventChain == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RoundStartEventChain);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRoundStartEventChain = matcher;
            }

            return _matcherRoundStartEventChain;
        }
    }

    /// <summary>
    /// Cached RoundState matcher. AllOf(RoundState, RoundStateListener) through the helper would
    /// match only entities holding both.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RoundState {
        get {
            if (_matcherRoundState == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RoundState);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRoundState = matcher;
            }

            return _matcherRoundState;
        }
    }

    /// <summary>
    /// Matcher for RoundStateListener. The getter reads and writes only its own field, so the cache
    /// for RoundState stays untouched.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> RoundStateListener {
        get {
            if (_matcherRoundStateListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.RoundStateListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherRoundStateListener = matcher;
            }

            return _matcherRoundStateListener;
        }
    }

    /// <summary>
    /// Lazily built SaveRequest matcher. A collector created from it on a Meta context captures
    /// entities when the component is added.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> SaveRequest {
        get {
            if (_matcherSaveRequest == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.SaveRequest);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherSaveRequest = matcher;
            }

            return _matcherSaveRequest;
        }
    }

    /// <summary>
    /// Matcher for ScrollShopPanel, created on the first read and then handed back as the same
    /// object.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ScrollShopPanel {
        get {
            if (_matcherScrollShopPanel == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ScrollShopPanel);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherScrollShopPanel = matcher;
            }

            return _matcherScrollShopPanel;
        }
    }

    /// <summary>
    /// Cached ShowOutdatedVersionPopup matcher. It is independent of CheckVersion and VersionInfo;
    /// requiring them together needs the AllOf helper.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ShowOutdatedVersionPopup {
        get {
            if (_matcherShowOutdatedVersionPopup == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ShowOutdatedVersionPopup);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherShowOutdatedVersionPopup = matcher;
            }

            return _matcherShowOutdatedVersionPopup;
        }
    }

    /// <summary>
    /// Matcher for ShowTrickTimingsIndicator. It matches any entity carrying this component,
    /// whatever else the entity carries.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ShowTrickTimingsIndicator {
        get {
            if (_matcherShowTrickTimingsIndicator == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ShowTrickTimingsIndicator);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherShowTrickTimingsIndicator = matcher;
            }

            return _matcherShowTrickTimingsIndicator;
        }
    }

    /// <summary>
    /// Matcher for ShowTrickTimingsIndicatorListener. AllOf with ShowTrickTimingsIndicator would
    /// narrow the match to entities holding both components of the pair.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> ShowTrickTimingsIndicatorListener {
        get {
            if (_matcherShowTrickTimingsIndicatorListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.ShowTrickTimingsIndicatorListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherShowTrickTimingsIndicatorListener = matcher;
            }

            return _matcherShowTrickTimingsIndicatorListener;
        }
    }

    /// <summary>
    /// Lazily created TalkingHeadDisplayed matcher. Entities drop out of groups built on it once
    /// the component is removed.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TalkingHeadDisplayed {
        get {
            if (_matcherTalkingHeadDisplayed == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TalkingHeadDisplayed);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTalkingHeadDisplayed = matcher;
            }

            return _matcherTalkingHeadDisplayed;
        }
    }

    /// <summary>
    /// Matcher for TalkingHeadRequest, named through the lookup table before it is stored.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TalkingHeadRequest {
        get {
            if (_matcherTalkingHeadRequest == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TalkingHeadRequest);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTalkingHeadRequest = matcher;
            }

            return _matcherTalkingHeadRequest;
        }
    }

    /// <summary>
    /// Cached TeamJoined matcher. Later reads skip construction and return the instance stored on
    /// the first read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TeamJoined {
        get {
            if (_matcherTeamJoined == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TeamJoined);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTeamJoined = matcher;
            }

            return _matcherTeamJoined;
        }
    }

    /// <summary>
    /// Matcher for TeamJoinedRewardAvailable. It does not require TeamJoined; combining the two
    /// needs the AllOf helper below.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TeamJoinedRewardAvailable {
        get {
            if (_matcherTeamJoinedRewardAvailable == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TeamJoinedRewardAvailable);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTeamJoinedRewardAvailable = matcher;
            }

            return _matcherTeamJoinedRewardAvailable;
        }
    }

    /// <summary>
    /// Matcher for TeamStateUpdate, exposed only as IMatcher so the shared instance keeps its
    /// single condition.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TeamStateUpdate {
        get {
            if (_matcherTeamStateUpdate == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TeamStateUpdate);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTeamStateUpdate = matcher;
            }

            return _matcherTeamStateUpdate;
        }
    }

    /// <summary>
    /// Lazily built matcher for the component whose lookup constant shares this property's name. It
    /// matches any entity that has that component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TreasureDataEvent {
        get {
            if (_matcherTreasureDataEvent == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TreasureDataEvent);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTreasureDataEvent = matcher;
            }

            return _matcherTreasureDataEvent;
        }
    }

    /// <summary>
    /// Cached matcher for the component named by this property's lookup constant. Like the others,
    /// it is created only on the first read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TreasureDataSendEvents {
        get {
            if (_matcherTreasureDataSendEvents == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TreasureDataSendEvents);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTreasureDataSendEvents = matcher;
            }

            return _matcherTreasureDataSendEvents;
        }
    }

    /// <summary>
    /// Matcher for the component whose lookup constant shares this property's name. The property,
    /// its field and the constant must stay identical in name for the getter to stay consistent.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TreasureDataWrapper {
        get {
            if (_matcherTreasureDataWrapper == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TreasureDataWrapper);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTreasureDataWrapper = matcher;
            }

            return _matcherTreasureDataWrapper;
        }
    }

    /// <summary>
    /// Matcher for TrickHistory. A Meta context group built on it tracks every entity with this
    /// component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TrickHistory {
        get {
            if (_matcherTrickHistory == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TrickHistory);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTrickHistory = matcher;
            }

            return _matcherTrickHistory;
        }
    }

    /// <summary>
    /// Lazily created TrickIndicator matcher, returned as the same object on each later read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TrickIndicator {
        get {
            if (_matcherTrickIndicator == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TrickIndicator);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTrickIndicator = matcher;
            }

            return _matcherTrickIndicator;
        }
    }

    /// <summary>
    /// Matcher for TrickStrategyOverride. It checks only for this one component and ignores any
    /// others.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> TrickStrategyOverride {
        get {
            if (_matcherTrickStrategyOverride == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.TrickStrategyOverride);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherTrickStrategyOverride = matcher;
            }

            return _matcherTrickStrategyOverride;
        }
    }

    /// <summary>
    /// Cached UnlockedTrickCache matcher. It is distinct from UnlockedTrick below, and swapping
    /// their lookup constants would silently match the wrong component.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> UnlockedTrickCache {
        get {
            if (_matcherUnlockedTrickCache == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.UnlockedTrickCache);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherUnlockedTrickCache = matcher;
            }

            return _matcherUnlockedTrickCache;
        }
    }

    /// <summary>
    /// Matcher for UnlockedTrick. AllOf(UnlockedTrick, UnlockedTrickListener) through the helper
    /// would match entities holding both.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> UnlockedTrick {
        get {
            if (_matcherUnlockedTrick == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.UnlockedTrick);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherUnlockedTrick = matcher;
            }

            return _matcherUnlockedTrick;
        }
    }

    /// <summary>
    /// Matcher for UnlockedTrickListener, built once with its names attached and stored for reuse.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> UnlockedTrickListener {
        get {
            if (_matcherUnlockedTrickListener == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.UnlockedTrickListener);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherUnlockedTrickListener = matcher;
            }

            return _matcherUnlockedTrickListener;
        }
    }

    /// <summary>
    /// Lazily built UpdateMatchesUi matcher. A collector from it on a Meta context records entities
    /// as the component is added.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> UpdateMatchesUi {
        get {
            if (_matcherUpdateMatchesUi == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.UpdateMatchesUi);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherUpdateMatchesUi = matcher;
            }

            return _matcherUpdateMatchesUi;
        }
    }

    /// <summary>
    /// Matcher for VersionInfo. Nothing resets its field, so the first instance serves every later
    /// read.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> VersionInfo {
        get {
            if (_matcherVersionInfo == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.VersionInfo);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherVersionInfo = matcher;
            }

            return _matcherVersionInfo;
        }
    }

    /// <summary>
    /// Cached WasLastRoundOnboarding matcher. It matches any entity holding this component,
    /// following the same build-once pattern as every property above.
    /// </summary>
    public static Entitas.IMatcher<MetaEntity> WasLastRoundOnboarding {
        get {
            if (_matcherWasLastRoundOnboarding == null) {
                var matcher = (Entitas.Matcher<MetaEntity>)Entitas.Matcher<MetaEntity>.AllOf(MetaComponentsLookup.WasLastRoundOnboarding);
                matcher.componentNames = MetaComponentsLookup.componentNames;
                _matcherWasLastRoundOnboarding = matcher;
            }

            return _matcherWasLastRoundOnboarding;
        }
    }

    /// <summary>
    /// Builds a new all-of matcher straight from raw component indices. For example, passing
    /// MetaComponentsLookup.RoundState and MetaComponentsLookup.ReviveState matches only entities
    /// that have both. Nothing here caches the result or attaches componentNames, unlike the
    /// single-component properties, so each call yields a separate object.
    /// </summary>
    public static Entitas.IAllOfMatcher<MetaEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<MetaEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into one all-of matcher, so AllOf(GameState, GameStateListener)
    /// matches only entities that carry both components. The cached property instances serve as
    /// inputs, and the result is a new object that is not stored in any field here.
    /// </summary>
    public static Entitas.IAllOfMatcher<MetaEntity> AllOf(params Entitas.IMatcher<MetaEntity>[] matchers) {
        return Entitas.Matcher<MetaEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of form over raw indices: an entity matches when it has at least one listed component.
    /// As with the all-of helpers, each call returns a fresh matcher that is not cached.
    /// </summary>
    public static Entitas.IAnyOfMatcher<MetaEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<MetaEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of form over existing matchers, so AnyOf(PoorNetwork, CurrentNetworkStatus) matches
    /// entities carrying either component or both. It is returned as IAnyOfMatcher, which still
    /// allows chaining NoneOf onto this new, unshared object to exclude further components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<MetaEntity> AnyOf(params Entitas.IMatcher<MetaEntity>[] matchers) {
        return Entitas.Matcher<MetaEntity>.AnyOf(matchers);
    }
}
