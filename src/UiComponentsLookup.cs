/// <summary>
/// Gives every Ui context component a fixed integer index, plus a display name and a type for it.
/// The constants, componentNames and componentTypes are parallel: the constant with value i names
/// entry i in both arrays. UiContext passes TotalComponents and both arrays into its ContextInfo.
/// Adding, removing or reordering a component means moving the constants and both array entries
/// together, and TotalComponents must stay equal to the length of each array.
/// </summary>
public static class UiComponentsLookup {

    /// <summary>
    /// Indices start at 0 and run with no gaps: AdPanel is 0, so componentNames[0] is "AdPanel" and
    /// componentTypes[0] is AdPanelComponent.
    /// </summary>
    public const int AdPanel = 0;
    public const int AlertPanel = 1;
    public const int ARRepositionPanel = 2;
    public const int OpenRepositionPanel = 3;
    /// <summary>
    /// BlurredImage, 4, is the component in the BlurredBackground namespace; BlurredTexture, 5, is
    /// a different type in the root namespace.
    /// </summary>
    public const int BlurredImage = 4;
    public const int BlurredTexture = 5;
    public const int CanRateUsPopupBeShown = 6;
    public const int CheckVersion = 7;
    public const int DailyRewardsPanel = 8;
    public const int Destroy = 9;
    public const int DoubleCoinsButton = 10;
    public const int DoubleSoftCurrencyView = 11;
    /// <summary>
    /// Indices 12 to 14 point to types in the Endless.UI.ResultScreen.PlayerScore namespace; the
    /// names keep only the class name.
    /// </summary>
    public const int BestScoreDisplay = 12;
    public const int CoinsGainedInRoundDisplay = 13;
    public const int ExperienceDisplay = 14;
    public const int EndlessResultFrame = 15;
    public const int InitialOfferReminderButton = 16;
    public const int InternetDependentView = 17;
    /// <summary>
    /// The name is the type name LockSocialPanelPanelComponent without its Component suffix, so the
    /// doubled word stays.
    /// </summary>
    public const int LockSocialPanelPanel = 18;
    public const int MainMenuSwitcher = 19;
    public const int JoinTeamButton = 20;
    public const int JoinTeamLockedButton = 21;
    public const int MatchStatusFrame = 22;
    public const int MatchStatusLoadingIndicator = 23;
    public const int ShowRetryLoginPopup = 24;
    public const int NotificationQuestion = 25;
    /// <summary>
    /// Indices 26 and 27 are the onboarding components from the CollectExp and PowerupTutorial
    /// namespaces.
    /// </summary>
    public const int CollectExpTutorialHandPointerView = 26;
    public const int PowerupTutorialStepView = 27;
    public const int OnRateUsPopupShow = 28;
    public const int PowerupsPanel = 29;
    public const int RefreshResultPanels = 30;
    public const int ReviveCountdownPanel = 31;
    public const int RevivePanel = 32;
    public const int ReviveWaitForUserInputPanel = 33;
    public const int ShopPanelScroller = 34;
    public const int ShowOutdatedVersionPopup = 35;
    public const int ShowRateUsPopup = 36;
    /// <summary>
    /// Indices 37 and 38 are the two Facebook friends list components.
    /// </summary>
    public const int FriendsListBarLoadingIndicator = 37;
    public const int FriendsListDisplay = 38;
    public const int SwitchMainMenu = 39;
    public const int TeamJoinedRewardView = 40;
    public const int TeamView = 41;
    public const int TrickView = 42;
    public const int UpdatePanels = 43;
    /// <summary>
    /// The highest index; it must be the last entry in both arrays.
    /// </summary>
    public const int View = 44;

    /// <summary>
    /// One more than the highest index, 44; UiContext uses it as the number of component slots.
    /// </summary>
    public const int TotalComponents = 45;

    /// <summary>
    /// Each name is its type name without namespace and without the Component suffix, listed in
    /// index order; index 2, for example, is "ARRepositionPanel" for
    /// Zalvevex.AR.ARRepositionPanelComponent.
    /// </summary>
    public static readonly string[] componentNames = {
        "AdPanel",
        "AlertPanel",
        "ARRepositionPanel",
        "OpenRepositionPanel",
        "BlurredImage",
        "BlurredTexture",
        "CanRateUsPopupBeShown",
        "CheckVersion",
        "DailyRewardsPanel",
        "Destroy",
        "DoubleCoinsButton",
        "DoubleSoftCurrencyView",
        "BestScoreDisplay",
        "CoinsGainedInRoundDisplay",
        "ExperienceDisplay",
        "EndlessResultFrame",
        "InitialOfferReminderButton",
        "InternetDependentView",
        "LockSocialPanelPanel",
        "MainMenuSwitcher",
        "JoinTeamButton",
        "JoinTeamLockedButton",
        "MatchStatusFrame",
        "MatchStatusLoadingIndicator",
        "ShowRetryLoginPopup",
        "NotificationQuestion",
        "CollectExpTutorialHandPointerView",
        "PowerupTutorialStepView",
        "OnRateUsPopupShow",
        "PowerupsPanel",
        "RefreshResultPanels",
        "ReviveCountdownPanel",
        "RevivePanel",
        "ReviveWaitForUserInputPanel",
        "ShopPanelScroller",
        "ShowOutdatedVersionPopup",
        "ShowRateUsPopup",
        "FriendsListBarLoadingIndicator",
        "FriendsListDisplay",
        "SwitchMainMenu",
        "TeamJoinedRewardView",
        "TeamView",
        "TrickView",
        "UpdatePanels",
        "View"
    };

    /// <summary>
    /// The fully qualified component types in the same order as the names; entry i must be the type
    /// that the constant with value i refers to.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(Zalvevex.AdPanelComponent),
        typeof(Zalvevex.AlertPanelComponent),
        typeof(Zalvevex.AR.ARRepositionPanelComponent),
        typeof(Zalvevex.AR.OpenRepositionPanelComponent),
        typeof(Zalvevex.BlurredBackground.BlurredImageComponent),
        typeof(Zalvevex.BlurredTextureComponent),
        typeof(Zalvevex.CanRateUsPopupBeShownComponent),
        typeof(Zalvevex.CheckVersionComponent),
        typeof(Zalvevex.DailyRewardsPanelComponent),
        typeof(Zalvevex.DestroyComponent),
        typeof(Zalvevex.DoubleCoinsButtonComponent),
        typeof(Zalvevex.DoubleSoftCurrencyViewComponent),
        typeof(Zalvevex.Endless.UI.ResultScreen.PlayerScore.BestScoreDisplayComponent),
        typeof(Zalvevex.Endless.UI.ResultScreen.PlayerScore.CoinsGainedInRoundDisplayComponent),
        typeof(Zalvevex.Endless.UI.ResultScreen.PlayerScore.ExperienceDisplayComponent),
        typeof(Zalvevex.EndlessResultFrameComponent),
        typeof(Zalvevex.InitialOffer.InitialOfferReminderButtonComponent),
        typeof(Zalvevex.InternetDependentViewComponent),
        typeof(Zalvevex.LockSocialPanel.LockSocialPanelPanelComponent),
        typeof(Zalvevex.MainMenuSwitcherComponent),
        typeof(Zalvevex.Matches.JoinTeamButtonComponent),
        typeof(Zalvevex.Matches.JoinTeamLockedButtonComponent),
        typeof(Zalvevex.Matches.MatchStatusFrameComponent),
        typeof(Zalvevex.Matches.MatchStatusLoadingIndicatorComponent),
        typeof(Zalvevex.Network.ShowRetryLoginPopupComponent),
        typeof(Zalvevex.NotificationQuestionComponent),
        typeof(Zalvevex.Onboarding.CollectExp.CollectExpTutorialHandPointerViewComponent),
        typeof(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStepViewComponent),
        typeof(Zalvevex.OnRateUsPopupShowComponent),
        typeof(Zalvevex.PowerupsPanelComponent),
        typeof(Zalvevex.RefreshResultPanelsComponent),
        typeof(Zalvevex.ReviveCountdownPanelComponent),
        typeof(Zalvevex.RevivePanelComponent),
        typeof(Zalvevex.ReviveWaitForUserInputPanelComponent),
        typeof(Zalvevex.ShopPanelScrollerComponent),
        typeof(Zalvevex.ShowOutdatedVersionPopupComponent),
        typeof(Zalvevex.ShowRateUsPopupComponent),
        typeof(Zalvevex.SocialSystems.Facebook.FriendsListBarLoadingIndicatorComponent),
        typeof(Zalvevex.SocialSystems.Facebook.FriendsListDisplayComponent),
        typeof(Zalvevex.SwitchMainMenuComponent),
        typeof(Zalvevex.TeamJoinedRewardViewComponent),
        typeof(Zalvevex.TeamViewComponent),
        typeof(Zalvevex.TrickViewComponent),
        typeof(Zalvevex.UpdatePanelsComponent),
        typeof(Zalvevex.ViewComponent)
    };
}
