/// <summary>
/// Builds and caches one Entitas matcher per UI component, each selecting every UiEntity that
/// carries that single component, and wraps the generic Entitas factory methods for combining
/// indices or matchers. Each cached property reads an index from UiComponentsLookup and creates an
/// all-of matcher for it on first access. It then attaches the lookup's shared componentNames array
/// and stores the result in the property's own static field. Later reads return that stored
/// instance, so every caller asking for the same component gets one shared matcher object. The four
/// AllOf and AnyOf methods at the end build a new matcher on every call and cache nothing.
/// </summary>
public sealed class UiMatcher {

    /// <summary>
    /// Null until ARRepositionPanel is first read; after that it holds the one matcher that every
    /// later read hands back.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherARRepositionPanel;

    public static Entitas.IMatcher<UiEntity> ARRepositionPanel {
        get {
            // The null test makes construction happen once: the first read builds and stores the
            // matcher, and every later read skips straight to the return.
            if (_matcherARRepositionPanel == null) {
                // AllOf returns an interface type, but componentNames is assigned through the
                // concrete Entitas Matcher, so the result is cast. With a single index, the
                // matcher accepts any entity that has this one component, whatever else it
                // carries.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ARRepositionPanel);
                // Every property in this class attaches the same componentNames array from
                // UiComponentsLookup, so the matcher can print component names instead of bare
                // integer indices when it is logged or inspected.
                matcher.componentNames = UiComponentsLookup.componentNames;
                // The field is set only after the names are attached, so the cached instance is
                // never handed out without them.
                _matcherARRepositionPanel = matcher;
            }

            return _matcherARRepositionPanel;
        }
    }

    /// <summary>
    /// Cache slot for AdPanel: null before the first read, the built matcher afterwards.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherAdPanel;

    public static Entitas.IMatcher<UiEntity> AdPanel {
        get {
            if (_matcherAdPanel == null) {
                // An entity carrying AdPanel plus any other components still matches, because an
                // all-of matcher only requires the listed index to be present.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.AdPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherAdPanel = matcher;
            }

            // Two reads of AdPanel yield the same reference, not two equal matchers.
            return _matcherAdPanel;
        }
    }

    /// <summary>
    /// Holds the AlertPanel matcher once built; it is never reset to null by this class.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherAlertPanel;

    public static Entitas.IMatcher<UiEntity> AlertPanel {
        get {
            // If AlertPanel is read three times, the matcher is built on the first read and the
            // second and third reads skip this block and return that same object.
            if (_matcherAlertPanel == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.AlertPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherAlertPanel = matcher;
            }

            return _matcherAlertPanel;
        }
    }

    /// <summary>
    /// Cached BestScoreDisplay matcher, created lazily by the getter below.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherBestScoreDisplay;

    public static Entitas.IMatcher<UiEntity> BestScoreDisplay {
        get {
            if (_matcherBestScoreDisplay == null) {
                // The cast to the concrete Matcher type throws InvalidCastException if AllOf ever
                // returns some other IAllOfMatcher implementation, so this line relies on Entitas
                // returning its own Matcher.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.BestScoreDisplay);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherBestScoreDisplay = matcher;
            }

            return _matcherBestScoreDisplay;
        }
    }

    /// <summary>
    /// Starts null; the BlurredImage getter fills it on first use.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherBlurredImage;

    public static Entitas.IMatcher<UiEntity> BlurredImage {
        get {
            if (_matcherBlurredImage == null) {
                // Selects entities by the BlurredImage index taken from UiComponentsLookup, the
                // same table that supplies the names on the next line, so the labels line up with
                // the indices.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.BlurredImage);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherBlurredImage = matcher;
            }

            return _matcherBlurredImage;
        }
    }

    /// <summary>
    /// Static, so one BlurredTexture matcher exists per application domain rather than per context
    /// or system.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherBlurredTexture;

    public static Entitas.IMatcher<UiEntity> BlurredTexture {
        get {
            if (_matcherBlurredTexture == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.BlurredTexture);
                // Names are attached before the matcher is stored, so even the first caller
                // receives a labelled matcher.
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherBlurredTexture = matcher;
            }

            return _matcherBlurredTexture;
        }
    }

    /// <summary>
    /// Lazily built matcher for the CanRateUsPopupBeShown component.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherCanRateUsPopupBeShown;

    public static Entitas.IMatcher<UiEntity> CanRateUsPopupBeShown {
        get {
            // No matcher exists for this component until some code reads the property; reading it
            // is what triggers the allocation.
            if (_matcherCanRateUsPopupBeShown == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.CanRateUsPopupBeShown);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherCanRateUsPopupBeShown = matcher;
            }

            return _matcherCanRateUsPopupBeShown;
        }
    }

    /// <summary>
    /// Cache for CheckVersion, filled by the first read of the property.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherCheckVersion;

    public static Entitas.IMatcher<UiEntity> CheckVersion {
        get {
            if (_matcherCheckVersion == null) {
                // Builds a single-index all-of matcher: an entity lacking CheckVersion never
                // matches, one carrying it always does.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.CheckVersion);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherCheckVersion = matcher;
            }

            return _matcherCheckVersion;
        }
    }

    /// <summary>
    /// Holds the CoinsGainedInRoundDisplay matcher after its first construction.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherCoinsGainedInRoundDisplay;

    public static Entitas.IMatcher<UiEntity> CoinsGainedInRoundDisplay {
        get {
            if (_matcherCoinsGainedInRoundDisplay == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.CoinsGainedInRoundDisplay);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherCoinsGainedInRoundDisplay = matcher;
            }

            // Hands back the stored instance whether it was built just now or on an earlier read.
            return _matcherCoinsGainedInRoundDisplay;
        }
    }

    /// <summary>
    /// Cache for the CollectExpTutorialHandPointerView matcher.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherCollectExpTutorialHandPointerView;

    public static Entitas.IMatcher<UiEntity> CollectExpTutorialHandPointerView {
        get {
            if (_matcherCollectExpTutorialHandPointerView == null) {
                // Same construction as every other property here; only the lookup index passed to
                // AllOf differs.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.CollectExpTutorialHandPointerView);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherCollectExpTutorialHandPointerView = matcher;
            }

            return _matcherCollectExpTutorialHandPointerView;
        }
    }

    /// <summary>
    /// Null until DailyRewardsPanel is read once.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherDailyRewardsPanel;

    public static Entitas.IMatcher<UiEntity> DailyRewardsPanel {
        get {
            if (_matcherDailyRewardsPanel == null) {
                // Matches on the DailyRewardsPanel index alone; combining it with other components
                // goes through the AllOf or AnyOf methods at the end of the class.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.DailyRewardsPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherDailyRewardsPanel = matcher;
            }

            return _matcherDailyRewardsPanel;
        }
    }

    /// <summary>
    /// Cached matcher for the Destroy component.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherDestroy;

    public static Entitas.IMatcher<UiEntity> Destroy {
        get {
            if (_matcherDestroy == null) {
                // Example: an entity carrying both View and Destroy is matched by this matcher and
                // also by the View matcher, since each checks only its own index.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.Destroy);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }

    /// <summary>
    /// Holds the DoubleCoinsButton matcher once built.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherDoubleCoinsButton;

    public static Entitas.IMatcher<UiEntity> DoubleCoinsButton {
        get {
            if (_matcherDoubleCoinsButton == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.DoubleCoinsButton);
                // Without this assignment the matcher would still filter correctly, but it would
                // have no component names to print.
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherDoubleCoinsButton = matcher;
            }

            return _matcherDoubleCoinsButton;
        }
    }

    /// <summary>
    /// Lazily created matcher for DoubleSoftCurrencyView.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherDoubleSoftCurrencyView;

    public static Entitas.IMatcher<UiEntity> DoubleSoftCurrencyView {
        get {
            if (_matcherDoubleSoftCurrencyView == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.DoubleSoftCurrencyView);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherDoubleSoftCurrencyView = matcher;
            }

            // Returns the shared instance; callers should not alter it, because every other reader
            // of this property receives the same object.
            return _matcherDoubleSoftCurrencyView;
        }
    }

    /// <summary>
    /// Cache slot for EndlessResultFrame, empty until the first read.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherEndlessResultFrame;

    public static Entitas.IMatcher<UiEntity> EndlessResultFrame {
        get {
            if (_matcherEndlessResultFrame == null) {
                // All-of over the single EndlessResultFrame index from UiComponentsLookup.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.EndlessResultFrame);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherEndlessResultFrame = matcher;
            }

            return _matcherEndlessResultFrame;
        }
    }

    /// <summary>
    /// Holds the ExperienceDisplay matcher after first access.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherExperienceDisplay;

    public static Entitas.IMatcher<UiEntity> ExperienceDisplay {
        get {
            // The first read builds; every read after that returns the field directly.
            if (_matcherExperienceDisplay == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ExperienceDisplay);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherExperienceDisplay = matcher;
            }

            return _matcherExperienceDisplay;
        }
    }

    /// <summary>
    /// Cached matcher for InitialOfferReminderButton.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherInitialOfferReminderButton;

    public static Entitas.IMatcher<UiEntity> InitialOfferReminderButton {
        get {
            if (_matcherInitialOfferReminderButton == null) {
                // The concrete Matcher cast is needed here, as in every property, to reach
                // componentNames.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.InitialOfferReminderButton);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherInitialOfferReminderButton = matcher;
            }

            return _matcherInitialOfferReminderButton;
        }
    }

    /// <summary>
    /// Null until InternetDependentView is read.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherInternetDependentView;

    public static Entitas.IMatcher<UiEntity> InternetDependentView {
        get {
            if (_matcherInternetDependentView == null) {
                // Any entity that has the InternetDependentView component matches, regardless of
                // its other components.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.InternetDependentView);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherInternetDependentView = matcher;
            }

            return _matcherInternetDependentView;
        }
    }

    /// <summary>
    /// Cache for the LockSocialPanelPanel matcher, under the property name as written.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherLockSocialPanelPanel;

    public static Entitas.IMatcher<UiEntity> LockSocialPanelPanel {
        get {
            if (_matcherLockSocialPanelPanel == null) {
                // Uses UiComponentsLookup.LockSocialPanelPanel as the sole required index.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.LockSocialPanelPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherLockSocialPanelPanel = matcher;
            }

            return _matcherLockSocialPanelPanel;
        }
    }

    /// <summary>
    /// Holds the MainMenuSwitcher matcher once it has been built.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherMainMenuSwitcher;

    public static Entitas.IMatcher<UiEntity> MainMenuSwitcher {
        get {
            if (_matcherMainMenuSwitcher == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.MainMenuSwitcher);
                // Shares the lookup's names array with all the other matchers in this class; it is
                // a reference, not a per-matcher list.
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherMainMenuSwitcher = matcher;
            }

            return _matcherMainMenuSwitcher;
        }
    }

    /// <summary>
    /// Lazily filled cache for JoinTeamButton.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherJoinTeamButton;

    public static Entitas.IMatcher<UiEntity> JoinTeamButton {
        get {
            if (_matcherJoinTeamButton == null) {
                // Built from the JoinTeamButton index only, so it is separate from the
                // JoinTeamLockedButton matcher below.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.JoinTeamButton);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherJoinTeamButton = matcher;
            }

            return _matcherJoinTeamButton;
        }
    }

    /// <summary>
    /// Cache for the JoinTeamLockedButton matcher.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherJoinTeamLockedButton;

    public static Entitas.IMatcher<UiEntity> JoinTeamLockedButton {
        get {
            if (_matcherJoinTeamLockedButton == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.JoinTeamLockedButton);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherJoinTeamLockedButton = matcher;
            }

            // The same object is returned on every read after the first.
            return _matcherJoinTeamLockedButton;
        }
    }

    /// <summary>
    /// Null until MatchStatusFrame is first requested.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherMatchStatusFrame;

    public static Entitas.IMatcher<UiEntity> MatchStatusFrame {
        get {
            if (_matcherMatchStatusFrame == null) {
                // All-of matcher over the one MatchStatusFrame index.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.MatchStatusFrame);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherMatchStatusFrame = matcher;
            }

            return _matcherMatchStatusFrame;
        }
    }

    /// <summary>
    /// Holds the MatchStatusLoadingIndicator matcher once constructed.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherMatchStatusLoadingIndicator;

    public static Entitas.IMatcher<UiEntity> MatchStatusLoadingIndicator {
        get {
            // Construction runs only while the field is still null.
            if (_matcherMatchStatusLoadingIndicator == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.MatchStatusLoadingIndicator);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherMatchStatusLoadingIndicator = matcher;
            }

            return _matcherMatchStatusLoadingIndicator;
        }
    }

    /// <summary>
    /// Cached matcher for ShowRetryLoginPopup.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherShowRetryLoginPopup;

    public static Entitas.IMatcher<UiEntity> ShowRetryLoginPopup {
        get {
            if (_matcherShowRetryLoginPopup == null) {
                // Requires only the ShowRetryLoginPopup component on the entity.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ShowRetryLoginPopup);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherShowRetryLoginPopup = matcher;
            }

            return _matcherShowRetryLoginPopup;
        }
    }

    /// <summary>
    /// Lazily built matcher for NotificationQuestion.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherNotificationQuestion;

    public static Entitas.IMatcher<UiEntity> NotificationQuestion {
        get {
            if (_matcherNotificationQuestion == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.NotificationQuestion);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherNotificationQuestion = matcher;
            }

            // Returns the cached matcher; the first call allocates, later calls do not.
            return _matcherNotificationQuestion;
        }
    }

    /// <summary>
    /// Cache for PowerupTutorialStepView, empty until read.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherPowerupTutorialStepView;

    public static Entitas.IMatcher<UiEntity> PowerupTutorialStepView {
        get {
            if (_matcherPowerupTutorialStepView == null) {
                // Single-index all-of matcher; entities need this component and nothing else is
                // checked.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.PowerupTutorialStepView);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherPowerupTutorialStepView = matcher;
            }

            return _matcherPowerupTutorialStepView;
        }
    }

    /// <summary>
    /// Holds the OnRateUsPopupShow matcher after first use.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherOnRateUsPopupShow;

    public static Entitas.IMatcher<UiEntity> OnRateUsPopupShow {
        get {
            if (_matcherOnRateUsPopupShow == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.OnRateUsPopupShow);
                // Names come from the shared lookup so the matcher's text lists the component
                // names.
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherOnRateUsPopupShow = matcher;
            }

            return _matcherOnRateUsPopupShow;
        }
    }

    /// <summary>
    /// Cached matcher for OpenRepositionPanel.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherOpenRepositionPanel;

    public static Entitas.IMatcher<UiEntity> OpenRepositionPanel {
        get {
            if (_matcherOpenRepositionPanel == null) {
                // Selects entities by the OpenRepositionPanel index alone.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.OpenRepositionPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherOpenRepositionPanel = matcher;
            }

            return _matcherOpenRepositionPanel;
        }
    }

    /// <summary>
    /// Null until PowerupsPanel is first read.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherPowerupsPanel;

    public static Entitas.IMatcher<UiEntity> PowerupsPanel {
        get {
            if (_matcherPowerupsPanel == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.PowerupsPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherPowerupsPanel = matcher;
            }

            // Every read after the first returns this stored instance.
            return _matcherPowerupsPanel;
        }
    }

    /// <summary>
    /// Cache for the RefreshResultPanels matcher.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherRefreshResultPanels;

    public static Entitas.IMatcher<UiEntity> RefreshResultPanels {
        get {
            if (_matcherRefreshResultPanels == null) {
                // Matches any entity that currently has the RefreshResultPanels component.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.RefreshResultPanels);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherRefreshResultPanels = matcher;
            }

            return _matcherRefreshResultPanels;
        }
    }

    /// <summary>
    /// Holds the ReviveCountdownPanel matcher once built.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherReviveCountdownPanel;

    public static Entitas.IMatcher<UiEntity> ReviveCountdownPanel {
        get {
            // First access builds and stores; later accesses reuse it.
            if (_matcherReviveCountdownPanel == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ReviveCountdownPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherReviveCountdownPanel = matcher;
            }

            return _matcherReviveCountdownPanel;
        }
    }

    /// <summary>
    /// Lazily created matcher for RevivePanel.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherRevivePanel;

    public static Entitas.IMatcher<UiEntity> RevivePanel {
        get {
            if (_matcherRevivePanel == null) {
                // Requires only the RevivePanel index; it is a separate matcher from the
                // ReviveCountdownPanel and ReviveWaitForUserInputPanel ones.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.RevivePanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherRevivePanel = matcher;
            }

            return _matcherRevivePanel;
        }
    }

    /// <summary>
    /// Cache for ReviveWaitForUserInputPanel.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherReviveWaitForUserInputPanel;

    public static Entitas.IMatcher<UiEntity> ReviveWaitForUserInputPanel {
        get {
            if (_matcherReviveWaitForUserInputPanel == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ReviveWaitForUserInputPanel);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherReviveWaitForUserInputPanel = matcher;
            }

            // Returns the shared matcher for this component.
            return _matcherReviveWaitForUserInputPanel;
        }
    }

    /// <summary>
    /// Holds the ShopPanelScroller matcher after its first read.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherShopPanelScroller;

    public static Entitas.IMatcher<UiEntity> ShopPanelScroller {
        get {
            if (_matcherShopPanelScroller == null) {
                // All-of matcher over the ShopPanelScroller index.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ShopPanelScroller);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherShopPanelScroller = matcher;
            }

            return _matcherShopPanelScroller;
        }
    }

    /// <summary>
    /// Cached matcher for ShowOutdatedVersionPopup.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherShowOutdatedVersionPopup;

    public static Entitas.IMatcher<UiEntity> ShowOutdatedVersionPopup {
        get {
            if (_matcherShowOutdatedVersionPopup == null) {
                // Matches entities carrying the ShowOutdatedVersionPopup component, whatever else
                // they hold.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ShowOutdatedVersionPopup);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherShowOutdatedVersionPopup = matcher;
            }

            return _matcherShowOutdatedVersionPopup;
        }
    }

    /// <summary>
    /// Null until ShowRateUsPopup is read.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherShowRateUsPopup;

    public static Entitas.IMatcher<UiEntity> ShowRateUsPopup {
        get {
            if (_matcherShowRateUsPopup == null) {
                // Built from the ShowRateUsPopup index alone, separate from the OnRateUsPopupShow
                // and CanRateUsPopupBeShown matchers above.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.ShowRateUsPopup);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherShowRateUsPopup = matcher;
            }

            return _matcherShowRateUsPopup;
        }
    }

    /// <summary>
    /// Cache for FriendsListBarLoadingIndicator.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherFriendsListBarLoadingIndicator;

    public static Entitas.IMatcher<UiEntity> FriendsListBarLoadingIndicator {
        get {
            if (_matcherFriendsListBarLoadingIndicator == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.FriendsListBarLoadingIndicator);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherFriendsListBarLoadingIndicator = matcher;
            }

            // The same instance is handed back on every later read.
            return _matcherFriendsListBarLoadingIndicator;
        }
    }

    /// <summary>
    /// Holds the FriendsListDisplay matcher once created.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherFriendsListDisplay;

    public static Entitas.IMatcher<UiEntity> FriendsListDisplay {
        get {
            if (_matcherFriendsListDisplay == null) {
                // Single-index all-of matcher for FriendsListDisplay.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.FriendsListDisplay);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherFriendsListDisplay = matcher;
            }

            return _matcherFriendsListDisplay;
        }
    }

    /// <summary>
    /// Lazily filled cache for SwitchMainMenu.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherSwitchMainMenu;

    public static Entitas.IMatcher<UiEntity> SwitchMainMenu {
        get {
            if (_matcherSwitchMainMenu == null) {
                // Uses the SwitchMainMenu index, a separate matcher from MainMenuSwitcher.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.SwitchMainMenu);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherSwitchMainMenu = matcher;
            }

            return _matcherSwitchMainMenu;
        }
    }

    /// <summary>
    /// Cached matcher for TeamJoinedRewardView.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherTeamJoinedRewardView;

    public static Entitas.IMatcher<UiEntity> TeamJoinedRewardView {
        get {
            if (_matcherTeamJoinedRewardView == null) {
                // Any entity with the TeamJoinedRewardView component matches.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.TeamJoinedRewardView);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherTeamJoinedRewardView = matcher;
            }

            return _matcherTeamJoinedRewardView;
        }
    }

    /// <summary>
    /// Null until TeamView is first read.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherTeamView;

    public static Entitas.IMatcher<UiEntity> TeamView {
        get {
            if (_matcherTeamView == null) {
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.TeamView);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherTeamView = matcher;
            }

            // Returns the stored TeamView matcher.
            return _matcherTeamView;
        }
    }

    /// <summary>
    /// Cache for the TrickView matcher.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherTrickView;

    public static Entitas.IMatcher<UiEntity> TrickView {
        get {
            if (_matcherTrickView == null) {
                // All-of over the TrickView index only.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.TrickView);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherTrickView = matcher;
            }

            return _matcherTrickView;
        }
    }

    /// <summary>
    /// Holds the UpdatePanels matcher after first construction.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherUpdatePanels;

    public static Entitas.IMatcher<UiEntity> UpdatePanels {
        get {
            if (_matcherUpdatePanels == null) {
                // Matches entities that carry UpdatePanels, regardless of their other components.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.UpdatePanels);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherUpdatePanels = matcher;
            }

            return _matcherUpdatePanels;
        }
    }

    /// <summary>
    /// Cached matcher for the View component, built on first read like all the others.
    /// </summary>
    static Entitas.IMatcher<UiEntity> _matcherView;

    public static Entitas.IMatcher<UiEntity> View {
        get {
            if (_matcherView == null) {
                // Any UiEntity with a View component matches, so this matcher also selects the
                // entities picked by the narrower matchers above whenever they carry View as well.
                var matcher = (Entitas.Matcher<UiEntity>)Entitas.Matcher<UiEntity>.AllOf(UiComponentsLookup.View);
                matcher.componentNames = UiComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    /// <summary>
    /// Forwards raw component indices to Entitas and returns a new all-of matcher on each call;
    /// unlike the properties above it caches nothing and attaches no names here. The returned
    /// interface can still be chained with further conditions.
    /// </summary>
    public static Entitas.IAllOfMatcher<UiEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<UiEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into one that requires every one of them. Example: AllOf(View,
    /// Destroy) matches only entities holding both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<UiEntity> AllOf(params Entitas.IMatcher<UiEntity>[] matchers) {
        return Entitas.Matcher<UiEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Builds a new matcher that accepts an entity holding at least one of the given indices; it is
    /// not cached, so each call allocates.
    /// </summary>
    public static Entitas.IAnyOfMatcher<UiEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<UiEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher form of AnyOf. Example: AnyOf(View, Destroy) matches an entity carrying only
    /// Destroy, where AllOf of the same pair would reject it.
    /// </summary>
    public static Entitas.IAnyOfMatcher<UiEntity> AnyOf(params Entitas.IMatcher<UiEntity>[] matchers) {
        return Entitas.Matcher<UiEntity>.AnyOf(matchers);
    }
}
