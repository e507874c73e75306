/*
 * The Entitas context that holds UI entities, plus accessors for its unique components, each found
 * by taking the single entity of the group that matches it. Components that carry a value get four
 * members: the entity, the value, a has check, and Set, Replace and Remove. Set throws if an
 * entity already exists, Replace sets or overwrites, and Remove destroys the whole entity. Flag
 * components get one bool property, and setting it creates or destroys a marker entity. Each
 * accessor counts on at most one matching entity, which is why Set refuses a second one.
 */
using Entitas;

public sealed class UiContext : Entitas.Context<UiEntity> {

    /// <summary>
    /// Sizes the context with the 45 components from UiComponentsLookup, starts entity creation
    /// indices at 0, passes the names and types for context info, and gives each entity a SafeAERC
    /// for reference counting.
    /// </summary>
    public UiContext()
        : base(
            UiComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Ui",
                UiComponentsLookup.componentNames,
                UiComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity)
        ) {
    }

    /// <summary>
    /// Null when no entity has BlurredTexture; every other BlurredTexture member goes through this
    /// lookup.
    /// </summary>
    public UiEntity blurredTextureEntity { get { return GetGroup(UiMatcher.BlurredTexture).GetSingleEntity(); } }
    /// <summary>
    /// Reads through the entity without a check, so it throws when none exists; test
    /// hasBlurredTexture first.
    /// </summary>
    public Zalvevex.BlurredTextureComponent blurredTexture { get { return blurredTextureEntity.blurredTexture; } }
    public bool hasBlurredTexture { get { return blurredTextureEntity != null ; } }

    /// <summary>
    /// Creates a new entity to hold the texture; a second Set while one exists throws instead of
    /// making a duplicate.
    /// </summary>
    public UiEntity SetBlurredTexture(UnityEngine.RenderTexture newRenderTexture) {
        if (hasBlurredTexture) {
            throw new EntitasException("Could not set BlurredTexture!\n" + this + " already has an entity with Zalvevex.BlurredTextureComponent!",
                "You should check if the context already has a blurredTextureEntity before setting it or use context.ReplaceBlurredTexture().");
        }
        var entity = CreateEntity();
        entity.AddBlurredTexture(newRenderTexture);
        return entity;
    }

    /// <summary>
    /// Sets the texture whether or not an entity exists yet: a new entity when there is none,
    /// otherwise a replace on the existing one.
    /// </summary>
    public void ReplaceBlurredTexture(UnityEngine.RenderTexture newRenderTexture) {
        var entity = blurredTextureEntity;
        if (entity == null) {
            entity = SetBlurredTexture(newRenderTexture);
        } else {
            entity.ReplaceBlurredTexture(newRenderTexture);
        }
    }

    /// <summary>
    /// Destroys the entity, not just the component, so any other components on it go too; with no
    /// entity this fails on null.
    /// </summary>
    public void RemoveBlurredTexture() {
        blurredTextureEntity.Destroy();
    }

    /// <summary>
    /// Null when the flag is not set on any entity.
    /// </summary>
    public UiEntity canRateUsPopupBeShownEntity { get { return GetGroup(UiMatcher.CanRateUsPopupBeShown).GetSingleEntity(); } }

    /// <summary>
    /// A flag counts as set when some entity holds it.
    /// </summary>
    public bool flagCanRateUsPopupBeShown {
        get { return canRateUsPopupBeShownEntity != null; }
        set {
            var entity = canRateUsPopupBeShownEntity;
            // Acts only when the value changes: setting true while it is set, or false while it is
            // unset, does nothing.
            if (value != (entity != null)) {
                if (value) {
                    // Setting true makes a fresh entity whose only component is this flag.
                    CreateEntity().flagCanRateUsPopupBeShown = true;
                } else {
                    // Setting false destroys the whole entity that held the flag.
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as flagCanRateUsPopupBeShown: true creates a marker entity, false destroys it.
    /// </summary>
    public UiEntity checkVersionEntity { get { return GetGroup(UiMatcher.CheckVersion).GetSingleEntity(); } }

    public bool flagCheckVersion {
        get { return checkVersionEntity != null; }
        set {
            var entity = checkVersionEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagCheckVersion = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Same single-entity pattern as BlurredTexture, holding an ILoadingIndicator.
    /// </summary>
    public UiEntity friendsListBarLoadingIndicatorEntity { get { return GetGroup(UiMatcher.FriendsListBarLoadingIndicator).GetSingleEntity(); } }
    /// <summary>
    /// Throws when no entity exists; check hasFriendsListBarLoadingIndicator first.
    /// </summary>
    public Zalvevex.SocialSystems.Facebook.FriendsListBarLoadingIndicatorComponent friendsListBarLoadingIndicator { get { return friendsListBarLoadingIndicatorEntity.friendsListBarLoadingIndicator; } }
    public bool hasFriendsListBarLoadingIndicator { get { return friendsListBarLoadingIndicatorEntity != null ; } }

    public UiEntity SetFriendsListBarLoadingIndicator(Zalvevex.Common.GUI.ILoadingIndicator newIndicator) {
        if (hasFriendsListBarLoadingIndicator) {
            throw new EntitasException("Could not set FriendsListBarLoadingIndicator!\n" + this + " already has an entity with Zalvevex.SocialSystems.Facebook.FriendsListBarLoadingIndicatorComponent!",
                "You should check if the context already has a friendsListBarLoadingIndicatorEntity before setting it or use context.ReplaceFriendsListBarLoadingIndicator().");
        }
        var entity = CreateEntity();
        entity.AddFriendsListBarLoadingIndicator(newIndicator);
        return entity;
    }

    /// <summary>
    /// Creates the entity when there is none, otherwise replaces the indicator on the existing one.
    /// </summary>
    public void ReplaceFriendsListBarLoadingIndicator(Zalvevex.Common.GUI.ILoadingIndicator newIndicator) {
        var entity = friendsListBarLoadingIndicatorEntity;
        if (entity == null) {
            entity = SetFriendsListBarLoadingIndicator(newIndicator);
        } else {
            entity.ReplaceFriendsListBarLoadingIndicator(newIndicator);
        }
    }

    public void RemoveFriendsListBarLoadingIndicator() {
        friendsListBarLoadingIndicatorEntity.Destroy();
    }

    /// <summary>
    /// Holds the IPanelSwitcher for the main menu, under the same rules as the other single-entity
    /// values.
    /// </summary>
    public UiEntity mainMenuSwitcherEntity { get { return GetGroup(UiMatcher.MainMenuSwitcher).GetSingleEntity(); } }
    public Zalvevex.MainMenuSwitcherComponent mainMenuSwitcher { get { return mainMenuSwitcherEntity.mainMenuSwitcher; } }
    public bool hasMainMenuSwitcher { get { return mainMenuSwitcherEntity != null ; } }

    /// <summary>
    /// Throws if a switcher entity already exists; ReplaceMainMenuSwitcher covers both cases.
    /// </summary>
    public UiEntity SetMainMenuSwitcher(Zalvevex.IPanelSwitcher newInstance) {
        if (hasMainMenuSwitcher) {
            throw new EntitasException("Could not set MainMenuSwitcher!\n" + this + " already has an entity with Zalvevex.MainMenuSwitcherComponent!",
                "You should check if the context already has a mainMenuSwitcherEntity before setting it or use context.ReplaceMainMenuSwitcher().");
        }
        var entity = CreateEntity();
        entity.AddMainMenuSwitcher(newInstance);
        return entity;
    }

    public void ReplaceMainMenuSwitcher(Zalvevex.IPanelSwitcher newInstance) {
        var entity = mainMenuSwitcherEntity;
        if (entity == null) {
            entity = SetMainMenuSwitcher(newInstance);
        } else {
            entity.ReplaceMainMenuSwitcher(newInstance);
        }
    }

    public void RemoveMainMenuSwitcher() {
        mainMenuSwitcherEntity.Destroy();
    }

    /// <summary>
    /// Same pattern as the friends list indicator, a separate entity holding another
    /// ILoadingIndicator.
    /// </summary>
    public UiEntity matchStatusLoadingIndicatorEntity { get { return GetGroup(UiMatcher.MatchStatusLoadingIndicator).GetSingleEntity(); } }
    public Zalvevex.Matches.MatchStatusLoadingIndicatorComponent matchStatusLoadingIndicator { get { return matchStatusLoadingIndicatorEntity.matchStatusLoadingIndicator; } }
    public bool hasMatchStatusLoadingIndicator { get { return matchStatusLoadingIndicatorEntity != null ; } }

    public UiEntity SetMatchStatusLoadingIndicator(Zalvevex.Common.GUI.ILoadingIndicator newIndicator) {
        if (hasMatchStatusLoadingIndicator) {
            throw new EntitasException("Could not set MatchStatusLoadingIndicator!\n" + this + " already has an entity with Zalvevex.Matches.MatchStatusLoadingIndicatorComponent!",
                "You should check if the context already has a matchStatusLoadingIndicatorEntity before setting it or use context.ReplaceMatchStatusLoadingIndicator().");
        }
        var entity = CreateEntity();
        entity.AddMatchStatusLoadingIndicator(newIndicator);
        return entity;
    }

    public void ReplaceMatchStatusLoadingIndicator(Zalvevex.Common.GUI.ILoadingIndicator newIndicator) {
        var entity = matchStatusLoadingIndicatorEntity;
        if (entity == null) {
            entity = SetMatchStatusLoadingIndicator(newIndicator);
        } else {
            entity.ReplaceMatchStatusLoadingIndicator(newIndicator);
        }
    }

    public void RemoveMatchStatusLoadingIndicator() {
        matchStatusLoadingIndicatorEntity.Destroy();
    }

    /// <summary>
    /// Same flag pattern: the getter tests whether a marker entity exists.
    /// </summary>
    public UiEntity notificationQuestionEntity { get { return GetGroup(UiMatcher.NotificationQuestion).GetSingleEntity(); } }

    public bool flagNotificationQuestion {
        get { return notificationQuestionEntity != null; }
        set {
            var entity = notificationQuestionEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagNotificationQuestion = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Same flag pattern, for OnRateUsPopupShow, kept apart from the ShowRateUsPopup flag.
    /// </summary>
    public UiEntity onRateUsPopupShowEntity { get { return GetGroup(UiMatcher.OnRateUsPopupShow).GetSingleEntity(); } }

    public bool flagOnRateUsPopupShow {
        get { return onRateUsPopupShowEntity != null; }
        set {
            var entity = onRateUsPopupShowEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagOnRateUsPopupShow = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Same flag pattern, for the OpenRepositionPanel marker.
    /// </summary>
    public UiEntity openRepositionPanelEntity { get { return GetGroup(UiMatcher.OpenRepositionPanel).GetSingleEntity(); } }

    public bool flagOpenRepositionPanel {
        get { return openRepositionPanelEntity != null; }
        set {
            var entity = openRepositionPanelEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagOpenRepositionPanel = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Same flag pattern; setting it true again while it is set creates nothing.
    /// </summary>
    public UiEntity refreshResultPanelsEntity { get { return GetGroup(UiMatcher.RefreshResultPanels).GetSingleEntity(); } }

    public bool flagRefreshResultPanels {
        get { return refreshResultPanelsEntity != null; }
        set {
            var entity = refreshResultPanelsEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagRefreshResultPanels = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public UiEntity reviveCountdownPanelEntity { get { return GetGroup(UiMatcher.ReviveCountdownPanel).GetSingleEntity(); } }

    /// <summary>
    /// Uses the is prefix instead of flag but works the same: true creates a marker entity, false
    /// destroys it.
    /// </summary>
    public bool isReviveCountdownPanel {
        get { return reviveCountdownPanelEntity != null; }
        set {
            var entity = reviveCountdownPanelEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isReviveCountdownPanel = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public UiEntity revivePanelEntity { get { return GetGroup(UiMatcher.RevivePanel).GetSingleEntity(); } }

    /// <summary>
    /// Same as isReviveCountdownPanel, for its own marker entity.
    /// </summary>
    public bool isRevivePanel {
        get { return revivePanelEntity != null; }
        set {
            var entity = revivePanelEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isRevivePanel = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Holds a Panel value with the same Set, Replace and Remove rules.
    /// </summary>
    public UiEntity reviveWaitForUserInputPanelEntity { get { return GetGroup(UiMatcher.ReviveWaitForUserInputPanel).GetSingleEntity(); } }
    public Zalvevex.ReviveWaitForUserInputPanelComponent reviveWaitForUserInputPanel { get { return reviveWaitForUserInputPanelEntity.reviveWaitForUserInputPanel; } }
    public bool hasReviveWaitForUserInputPanel { get { return reviveWaitForUserInputPanelEntity != null ; } }

    public UiEntity SetReviveWaitForUserInputPanel(Zalvevex.Common.GUI.Panel newPanel) {
        if (hasReviveWaitForUserInputPanel) {
            throw new EntitasException("Could not set ReviveWaitForUserInputPanel!\n" + this + " already has an entity with Zalvevex.ReviveWaitForUserInputPanelComponent!",
                "You should check if the context already has a reviveWaitForUserInputPanelEntity before setting it or use context.ReplaceReviveWaitForUserInputPanel().");
        }
        var entity = CreateEntity();
        entity.AddReviveWaitForUserInputPanel(newPanel);
        return entity;
    }

    public void ReplaceReviveWaitForUserInputPanel(Zalvevex.Common.GUI.Panel newPanel) {
        var entity = reviveWaitForUserInputPanelEntity;
        if (entity == null) {
            entity = SetReviveWaitForUserInputPanel(newPanel);
        } else {
            entity.ReplaceReviveWaitForUserInputPanel(newPanel);
        }
    }

    /// <summary>
    /// Destroys the holding entity; with no entity this fails on null.
    /// </summary>
    public void RemoveReviveWaitForUserInputPanel() {
        reviveWaitForUserInputPanelEntity.Destroy();
    }

    /// <summary>
    /// Holds an IShopPanelScroller under the same single-entity rules.
    /// </summary>
    public UiEntity shopPanelScrollerEntity { get { return GetGroup(UiMatcher.ShopPanelScroller).GetSingleEntity(); } }
    public Zalvevex.ShopPanelScrollerComponent shopPanelScroller { get { return shopPanelScrollerEntity.shopPanelScroller; } }
    public bool hasShopPanelScroller { get { return shopPanelScrollerEntity != null ; } }

    public UiEntity SetShopPanelScroller(Zalvevex.IShopPanelScroller newInstance) {
        if (hasShopPanelScroller) {
            throw new EntitasException("Could not set ShopPanelScroller!\n" + this + " already has an entity with Zalvevex.ShopPanelScrollerComponent!",
                "You should check if the context already has a shopPanelScrollerEntity before setting it or use context.ReplaceShopPanelScroller().");
        }
        var entity = CreateEntity();
        entity.AddShopPanelScroller(newInstance);
        return entity;
    }

    public void ReplaceShopPanelScroller(Zalvevex.IShopPanelScroller newInstance) {
        var entity = shopPanelScrollerEntity;
        if (entity == null) {
            entity = SetShopPanelScroller(newInstance);
        } else {
            entity.ReplaceShopPanelScroller(newInstance);
        }
    }

    public void RemoveShopPanelScroller() {
        shopPanelScrollerEntity.Destroy();
    }

    /// <summary>
    /// Same flag pattern, for the outdated version popup marker.
    /// </summary>
    public UiEntity showOutdatedVersionPopupEntity { get { return GetGroup(UiMatcher.ShowOutdatedVersionPopup).GetSingleEntity(); } }

    public bool flagShowOutdatedVersionPopup {
        get { return showOutdatedVersionPopupEntity != null; }
        set {
            var entity = showOutdatedVersionPopupEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagShowOutdatedVersionPopup = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Same flag pattern, for the ShowRateUsPopup marker.
    /// </summary>
    public UiEntity showRateUsPopupEntity { get { return GetGroup(UiMatcher.ShowRateUsPopup).GetSingleEntity(); } }

    public bool flagShowRateUsPopup {
        get { return showRateUsPopupEntity != null; }
        set {
            var entity = showRateUsPopupEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagShowRateUsPopup = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Holds a MainMenuPanels value; it is separate from the MainMenuSwitcher entity.
    /// </summary>
    public UiEntity switchMainMenuEntity { get { return GetGroup(UiMatcher.SwitchMainMenu).GetSingleEntity(); } }
    public Zalvevex.SwitchMainMenuComponent switchMainMenu { get { return switchMainMenuEntity.switchMainMenu; } }
    public bool hasSwitchMainMenu { get { return switchMainMenuEntity != null ; } }

    public UiEntity SetSwitchMainMenu(Zalvevex.MainMenuPanels newPanel) {
        if (hasSwitchMainMenu) {
            throw new EntitasException("Could not set SwitchMainMenu!\n" + this + " already has an entity with Zalvevex.SwitchMainMenuComponent!",
                "You should check if the context already has a switchMainMenuEntity before setting it or use context.ReplaceSwitchMainMenu().");
        }
        var entity = CreateEntity();
        entity.AddSwitchMainMenu(newPanel);
        return entity;
    }

    /// <summary>
    /// Sets or overwrites the value, so it is the call to use when an entity may already exist.
    /// </summary>
    public void ReplaceSwitchMainMenu(Zalvevex.MainMenuPanels newPanel) {
        var entity = switchMainMenuEntity;
        if (entity == null) {
            entity = SetSwitchMainMenu(newPanel);
        } else {
            entity.ReplaceSwitchMainMenu(newPanel);
        }
    }

    /// <summary>
    /// Destroys the whole entity; with no entity this fails on null.
    /// </summary>
    public void RemoveSwitchMainMenu() {
        switchMainMenuEntity.Destroy();
    }
}
