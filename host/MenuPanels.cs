// The main menu's interface: the main panel with its five pages (Shop, Tricks, Play, Social, Missions) and
// their tab buttons, the social lock, the daily rewards calendar and its popups, the gift, exchange, powerup,
// ball, world and gem shop parts, the quest and trick lists, and the customization screen. Art is blank.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using Zalvevex.Socials.GUI;
using Zenject;

public static partial class GameHost
{
    /// <summary>
    /// Chooses what to build from the state being entered. Main menu, customization and Endless
    /// each get their own set of panels, and any other state adds no panels here.
    /// </summary>
    static partial void BuildMenuPanels(GameState state, PanelManager manager)
    {
        if (state == GameState.MainMenu)
        {
            BuildMainMenu(manager);
        }
        else if (state == GameState.Customization)
        {
            BuildCustomization(manager);
        }
        else if (state == GameState.Endless)
        {
            BuildRoundFriends(manager);
        }
    }

    /// <summary>
    /// Builds the whole main menu under the manager: the main panel, the sideways pages, one tab
    /// button per page, the gem shop button and then each page's contents. The daily calendar is
    /// built before the Play page because the Play page's Daily button needs that panel as its call
    /// target.
    /// </summary>
    static void BuildMainMenu(PanelManager manager)
    {
        var main = UI("MainPanel", manager.transform, typeof(CanvasGroup), typeof(Panel)).GetComponent<Panel>();
        // Gives the main panel a tag list with the single TopMenu tag.
        Set(main, "_tags", new List<string> { "TopMenu" });
        // Makes the main panel the one the manager opens first. BuildCustomization writes the same
        // field with its own panel, so the state being built decides which panel opens first.
        Set(manager, "_firstOpen", main);
        // The hardware back button on the main panel takes the menu to the Play page.
        Obj("BackButton", main.transform, typeof(HardwareMenuTabButton)).GetComponent<HardwareMenuTabButton>().basePanel = MainMenuPanels.Play;
        Obj("GrayScaleMaterialLocator", manager.transform, typeof(GrayScaleMaterialLocator)).GetComponent<GrayScaleMaterialLocator>().grayScaleMaterial =
            Resources.Load<Material>("UI/GrayScale");

        // The pages scroll sideways in one ScrollRect, in the order of MainMenuPanels.
        var pages = UI("Pages", main.transform, typeof(ScrollRect));
        // The ScrollRect moves only its content, so the five pages are children of this object and
        // not of Pages itself.
        var content = UI("Content", pages.transform, typeof(HorizontalLayoutGroup));
        pages.GetComponent<ScrollRect>().content = (RectTransform)content.transform;
        // Creation order sets the sibling order that the horizontal layout follows. These five
        // lines must stay in step with the order of the MainMenuPanels values.
        var shop = UI("ShopPage", content.transform, typeof(TabPanel));
        var tricks = UI("TricksPage", content.transform, typeof(TabPanel));
        var play = UI("PlayPage", content.transform, typeof(TabPanel));
        // Unlike the other pages, Social has a CanvasGroup and a SocialTabPanel. BuildSocialLock
        // later adds its lock overlay beside this page.
        var social = UI("SocialPage", content.transform, typeof(CanvasGroup), typeof(SocialTabPanel));
        var missions = UI("MissionsPage", content.transform, typeof(TabPanel));
        // The container sits on the ScrollRect object. The Tricks and Social builders receive it,
        // so their popups and pages can reach the tab panels.
        var container = pages.AddComponent<TabPanelsContainer>();

        var tabs = UI("Tabs", main.transform, typeof(HorizontalLayoutGroup));
        // One tab button per MainMenuPanels value, labelled with the value's name. A new enum
        // value therefore gets a tab here, but it gets no page unless one is added above.
        foreach (MainMenuPanels page in Enum.GetValues(typeof(MainMenuPanels)))
        {
            var tab = TextButton(page + "TabButton", tabs.transform, page.ToString());
            // The tab asks the menu switcher for the page it is named after, e.g. the Shop value's
            // button asks for Shop.
            tab.gameObject.AddComponent<MenuTabCall>().panel = page;
        }
        // The "+" button on the main panel leads to the gem shop through InAppMenuButton.
        TextButton("GemsShopButton", main.transform, "+").gameObject.AddComponent<InAppMenuButton>();

        // Returns the calendar panel so the Play page's Daily button can call Open on it.
        var daily = BuildDailyRewards(manager, main);
        BuildPlayPage(play.transform, daily);
        BuildShop(shop.transform, manager);
        BuildTricks(tricks.transform, manager, container);
        BuildSocialLock(social.transform);
        BuildSocialPage(social.transform, manager, container);
        // The account parts go onto the Play page, beside its buttons.
        BuildAccount(play.transform, manager);
        BuildQuests(missions.transform);
    }

    // The Play page: Play (into Endless), customization, the daily calendar, the notifications question and the initial offer's reminder.
    static void BuildPlayPage(Transform play, Panel daily)
    {
        // A PlayButton left at its default state starts a round. The Customize button below is the
        // same component pointed at GameState.Customization.
        TextButton("PlayButton", play, "Play").gameObject.AddComponent<PlayButton>();
        TextButton("CustomizeButton", play, "Customize").gameObject.AddComponent<PlayButton>().state = GameState.Customization;
        // A tap calls Open on the calendar panel built earlier.
        MenuCall(TextButton("DailyRewardsButton", play, "Daily"), daily, "Open");
        var notifications = TextButton("NotificationsButton", play, "Notifications");
        // The button's call target is a component added to the button itself, so a tap runs
        // RegisterForNotifications on that component.
        MenuCall(notifications, notifications.gameObject.AddComponent<RegisterForNotificationButton>(), "RegisterForNotifications");
        var gift = BuildFreeGift(play);
        var reminder = TextButton("InitialOfferReminderButton", play, "Offer");
        // The reminder gets the free gift object through its _freeAwards field.
        reminder.gameObject.AddComponent<Zalvevex.GUI.InitialOffer.InitialOfferReminderButton>()._freeAwards = gift;
        UI("Counter", reminder.transform, typeof(Counter));
        // Find locates the Counter child made just above, so the label sits under the counter and
        // not directly under the reminder.
        Label("Label", reminder.transform.Find("Counter"), "");
        // The reminder starts hidden.
        reminder.gameObject.SetActive(false);
    }

    // The free gift: a countdown while none is waiting, gift icons and a claim label when one is.
    static GameObject BuildFreeGift(Transform parent)
    {
        // The gift carries its own Image and Button. Its parts are public fields, so they are
        // assigned directly instead of through Set.
        var gift = UI("FreeGiftButton", parent, typeof(CanvasGroup), typeof(Image), typeof(Button), typeof(RewardedVideoAward)).GetComponent<RewardedVideoAward>();
        gift._backgroundNotActive = UI("BackgroundNotActive", gift.transform, typeof(Image));
        gift._backgroundActive = UI("BackgroundActive", gift.transform, typeof(Image));
        gift._giftIcon1 = UI("GiftIcon1", gift.transform, typeof(Image));
        gift._giftIcon2 = UI("GiftIcon2", gift.transform, typeof(Image));
        // The time label is a child of the counter group, so hiding the group also hides the
        // countdown.
        gift._counterGroup = UI("CounterGroup", gift.transform);
        gift._timeLeft = Label("TimeLeft", gift._counterGroup.transform, "");
        // Claim is a label's GameObject and not a separate button. The tap itself goes to the
        // gift's own Button.
        gift._claimButton = Label("Claim", gift.transform, "Claim").gameObject;
        return gift.gameObject;
    }

    // The 7-day calendar opened on entering the menu, with the popups for an item reward and a missed day.
    static Panel BuildDailyRewards(PanelManager manager, Panel main)
    {
        // Its first refresh names the balls of its cells, which are set up at BootDone: it joins the manager then.
        var panel = UI("DailyRewardsPanel", manager.transform.parent, typeof(CanvasGroup), typeof(DailyRewardsPanel), typeof(JoinsAfterBoot)).GetComponent<DailyRewardsPanel>();
        // The panel is created beside the manager (under its parent) and not under it.
        // JoinsAfterBoot keeps the manager so it can move the panel under it once boot is done.
        panel.GetComponent<JoinsAfterBoot>().manager = manager;
        var days = UI("Days", panel.transform, typeof(HorizontalLayoutGroup)).transform;
        // Exactly seven cells, named Day1 to Day7. Each has the same parts: description, image,
        // background, taken mark, timer and the two background sprites.
        for (int i = 1; i <= 7; i++)
        {
            var day = UI("Day" + i, days, typeof(DailyRewardsListElement)).GetComponent<DailyRewardsListElement>();
            Set(day, "_rewardDescription", Label("Description", day.transform, ""));
            Set(day, "_rewardImage", UIImage("Image", day.transform));
            Set(day, "_background", UIImage("Background", day.transform));
            Set(day, "_taken", UI("Taken", day.transform, typeof(Image)));
            Set(day, "_timer", Label("Timer", day.transform, ""));
            // The sprites are loaded once per cell. A path missing from Resources leaves the field
            // null.
            Set(day, "_backgroundInactive", Resources.Load<Sprite>("UI/DailyInactive"));
            Set(day, "_backgroundActive", Resources.Load<Sprite>("UI/DailyActive"));
        }
        // The cells' parent is passed as a container and not as a list of cells. Per the Join
        // comment, the panel finds its cells only when it is initialized.
        Set(panel, "_buttonContainer", days);
        var claim = TextButton("DailyRewardsClaimButton", panel.transform, "Claim");
        Set(panel, "_claimButton", claim);
        // The true flag lets GetComponentInChildren also find the button's text if that text is
        // inactive.
        Set(panel, "_claimButtonText", claim.GetComponentInChildren<TextMeshProUGUI>(true));
        var home = TextButton("DailyRewardsHomeButton", panel.transform, "Home");
        // Home opens the main panel. The calendar also keeps the button object itself.
        MenuCall(home, main, "Open");
        Set(panel, "_homeButton", home.gameObject);

        // The item popup lives under the manager and starts inactive. It and the calendar are
        // linked both ways: the popup holds the calendar and main panel, and the calendar holds
        // the popup.
        var item = UI("DailyRewardsItemPopup", manager.transform, typeof(CanvasGroup), typeof(DailyRewardsPopup)).GetComponent<DailyRewardsPopup>();
        item.gameObject.SetActive(false);
        var yes = TextButton("DailyRewardsEquipButton", item.transform, "Yes");
        Set(item, "_buttonPositive", yes);
        Set(item, "_positiveText", yes.GetComponentInChildren<TextMeshProUGUI>(true));
        var no = TextButton("DailyRewardsNoButton", item.transform, "No");
        // Only No is routed through MenuCall, to ClosePopup. Yes is just handed to the popup as
        // _buttonPositive.
        MenuCall(no, item, "ClosePopup");
        Set(item, "_negativeText", no.GetComponentInChildren<TextMeshProUGUI>(true));
        Set(item, "_headerText", Label("Header", item.transform, ""));
        Set(item, "_contentText", Label("Content", item.transform, ""));
        Set(item, "_contentImage", UIImage("Image", item.transform));
        Set(item, "_mainPanel", main);
        Set(item, "_dailyRewardsPanel", panel);
        Set(panel, "_dailyRewardsPopup", item);

        var streak = UI("DailyRewardsContinueStreakPopup", manager.transform, typeof(CanvasGroup), typeof(DailyRewardsContinueStreakPopup)).GetComponent<DailyRewardsContinueStreakPopup>();
        streak.gameObject.SetActive(false);
        // These three buttons get no MenuCall here. They are only handed to the popup's fields.
        Set(streak, "_buttonAd", TextButton("ContinueStreakAdButton", streak.transform, "Watch ad"));
        var gems = TextButton("ContinueStreakGemsButton", streak.transform, "");
        Set(streak, "_buttonHC", gems);
        // The price label goes on the gems button's own text object and points at that same text,
        // so the price is shown as the button's caption.
        var price = gems.GetComponentInChildren<TextMeshProUGUI>(true).gameObject.AddComponent<PriceLabel>();
        Set(price, "_label", price.GetComponent<TextMeshProUGUI>());
        Set(streak, "_priceLabel", price);
        Set(streak, "_buttonClose", TextButton("ContinueStreakCloseButton", streak.transform, "X"));
        Set(streak, "_headerText", Label("Header", streak.transform, ""));
        Set(streak, "_contentText", Label("Content", streak.transform, ""));
        Set(streak, "_contentImage", UIImage("Image", streak.transform));
        Set(streak, "_mainPanel", main);
        Set(streak, "_dailyRewardsPanel", panel);
        Set(panel, "_dailyRewardsContinueStreakPopup", streak);
        return panel;
    }

    // The Shop page: gem packs and remove ads (store purchases), gem-to-coin packs, powerups, balls and worlds.
    static void BuildShop(Transform shop, PanelManager manager)
    {
        // The gem store panel starts inactive under the manager. The X button pops it, and its
        // floating alert comes from a prefab built by Engine.Prefab.
        var inApp = UI("InAppPanel", manager.transform, typeof(RawImage), typeof(CanvasGroup), typeof(InAppPanel)).GetComponent<InAppPanel>();
        inApp.gameObject.SetActive(false);
        // UI with a null parent builds the alert as a root object for the prefab.
        Set(inApp, "_alertPrefab", Engine.Prefab(() => UI("FloatingAlert", null, typeof(TextMeshProUGUI), typeof(FloatingAlert))).GetComponent<FloatingAlert>());
        MenuCall(TextButton("InAppCloseButton", inApp.transform, "X"), inApp, "Pop");

        // The shop scroll carries the AnchorContainer and ShopPanelScroller. The anchor list is
        // handed over empty and filled by the section helper below.
        var scroll = UI("ShopScroll", shop, typeof(ScrollRect), typeof(AnchorContainer), typeof(ShopPanelScroller));
        var sections = UI("Sections", scroll.transform, typeof(VerticalLayoutGroup));
        scroll.GetComponent<ScrollRect>().content = (RectTransform)sections.transform;
        var anchors = new List<AnchorContainer.Anchor>();
        Set(scroll.GetComponent<AnchorContainer>(), "_scrollRect", scroll.GetComponent<ScrollRect>());
        Set(scroll.GetComponent<AnchorContainer>(), "_anchors", anchors);
        // Makes a child named after the section and records an anchor for it, then returns the
        // child. For example, ShopSections.powerups gives "powerupsSection" and an anchor
        // targeting it.
        Func<ShopSections, Transform> section = s =>
        {
            var t = UI(s + "Section", sections.transform).transform;
            anchors.Add(new AnchorContainer.Anchor { section = s, target = (RectTransform)t });
            return t;
        };

        var powerups = section(ShopSections.powerups);
        // The button name capitalizes the id's first letter: "life" becomes "BuyLifeButton" and
        // "focus" becomes "BuyFocusButton".
        foreach (var id in new[] { "life", "multiplier", "focus" })
        {
            var button = TextButton("Buy" + char.ToUpper(id[0]) + id.Substring(1) + "Button", powerups, "");
            // Unity defers Awake until an inactive object is activated. Switching the button off
            // while its fields are set, then back on, lets the purchase component wake with every
            // field already filled.
            button.gameObject.SetActive(false);
            var purchase = button.gameObject.AddComponent<ConsumablePurchaseButton>();
            purchase.consumableId = id;
            purchase.button = button;
            purchase.price = button.GetComponentInChildren<TextMeshProUGUI>(true);
            purchase.image = button.GetComponent<Image>();
            button.gameObject.SetActive(true);
        }

        var ads = section(ShopSections.ads);
        var removeAds = TextButton("RemoveAdsButton", ads, "Remove ads");
        // With a null target, the tap calls BuyInApp on the scene's InAppManager with the
        // remove-ads product id.
        MenuCall(removeAds, null, "BuyInApp", "com.zalvevexinteractive.kickerinhoworld.disableads");
        // The remove-ads stub gets the whole sections column as its parent frame.
        Set(removeAds.gameObject.AddComponent<DisableAdsShopStub>(), "_parentFrame", sections);

        var gems = section(ShopSections.gems);
        // One button per configured gem pack, named and captioned by its amount, e.g. a pack of
        // 100 gives GemPack100Button. GameConfig.Instance must therefore be loaded before the menu
        // is built.
        foreach (var pack in GameConfig.Instance.inAppConfig.hcInApps)
        {
            var button = TextButton("GemPack" + pack.amount + "Button", gems, pack.amount.ToString());
            MenuCall(button, null, "BuyInApp", pack.productId);
            // The price text is left empty and found by product id through StorePriceLabel.
            Label("Price", button.transform, "").gameObject.AddComponent<StorePriceLabel>().productId = pack.productId;
        }

        var coins = section(ShopSections.coins);
        foreach (var pack in GameConfig.Instance.currencyConfig.scPacks)
        {
            // Each coin pack gets a ConvertCoinsButton keyed by the pack's id, with separate
            // labels for its gem cost and its coins.
            var button = UI("ConvertCoinsButton" + pack.id, coins, typeof(Image), typeof(Button), typeof(ConvertCoinsButton)).GetComponent<ConvertCoinsButton>();
            button.packId = pack.id;
            button.gemLabel = Label("Gems", button.transform, "");
            button.coinLabel = Label("Coins", button.transform, "");
            button.image = button.GetComponent<Image>();
        }

        // Every ball with its preview, in a panel the shop page opens (the list reloads each time it shows, so after
        // boot): a tap equips an owned ball; an unowned one is tried on and a confirm window offers it (too few gems or
        // coins open the gem shop over it, a cancel puts the old ball back).
        var ballShop = UI("BallShopPanel", manager.transform, typeof(CanvasGroup), typeof(Panel)).GetComponent<Panel>();
        // The ball shop starts inactive. Its Balls button sits in the sections column and pushes
        // the panel, and its X button pops it.
        ballShop.gameObject.SetActive(false);
        MenuCall(TextButton("BallShopButton", sections.transform, "Balls"), ballShop, "Push");
        MenuCall(TextButton("BallShopCloseButton", ballShop.transform, "X"), ballShop, "Pop");
        var balls = UI("BallItemList", ballShop.transform, typeof(VerticalLayoutGroup), typeof(BallItemList)).GetComponent<BallItemList>();
        Set(balls, "_content", balls.transform);
        // Each ball element gets a name label, a button and a "Ball" object with a mesh and a
        // rotator for the preview. The list is given the prefab's Button.
        Set(balls, "_elementPrefab", Engine.Prefab(() =>
        {
            var element = UI("BallElement", null, typeof(Image), typeof(Button), typeof(BallListElement)).GetComponent<BallListElement>();
            Set(element, "_label", Label("Name", element.transform, ""));
            Set(element, "_button", element.GetComponent<Button>());
            Obj("Ball", element.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(BallRotator));
            return element.gameObject;
        }).GetComponent<Button>());

        // The world list goes straight into the sections column and gets no anchor of its own.
        var worlds = UI("LocationList", sections.transform, typeof(VerticalLayoutGroup), typeof(LocationList)).GetComponent<LocationList>();
        Set(worlds, "_content", worlds.transform);
        Set(worlds, "_elementPrefab", Engine.Prefab(() =>
        {
            var element = UI("LocationElement", null, typeof(Image), typeof(Button), typeof(LocationUIElement)).GetComponent<LocationUIElement>();
            Set(element, "_label", Label("Name", element.transform, ""));
            var price = UI("Price", element.transform);
            Set(element, "_priceGo", price);
            Set(element, "_priceLabel", Label("Label", price.transform, ""));
            Set(element, "_locationImage", UIImage("Image", element.transform));
            Set(element, "_frame", UIImage("Frame", element.transform));
            Set(element, "_button", element.GetComponent<Button>());
            // The inactive material is set on each world element, next to its frame and price
            // parts.
            Set(element, "_inactiveMaterial", Resources.Load<Material>("UI/Inactive"));
            return element.gameObject;
        }).GetComponent<LocationUIElement>());
    }

    // The Tricks page: every trick by level, locked or not; an unlocked one opens its stats popup.
    static void BuildTricks(Transform tricks, PanelManager manager, TabPanelsContainer container)
    {
        // The trick popup starts inactive under the manager and receives the tab panels container.
        // Its accuracy and perfects values are shown as progress bars.
        var popup = UI("TrickPopup", manager.transform, typeof(CanvasGroup), typeof(TrickPopup)).GetComponent<TrickPopup>();
        popup.gameObject.SetActive(false);
        popup._tabPanels = container;
        popup._trickName = Label("Name", popup.transform, "");
        popup._trickImage = UI("Image", popup.transform, typeof(RawImage)).GetComponent<RawImage>();
        popup._trickPoints = Label("Points", popup.transform, "");
        popup._trickMade = Label("Made", popup.transform, "");
        popup._trickEffectiveness = MenuProgress("Accuracy", popup.transform);
        popup._trickPerfects = MenuProgress("Perfects", popup.transform);
        MenuCall(TextButton("TrickPopupCloseButton", popup.transform, "X"), popup, "Pop");

        // The trick list is a grid. Each element has separate Locked and Unlocked images next to
        // its card, points and level, and the list holds the popup it opens.
        var list = UI("TrickList", tricks, typeof(GridLayoutGroup), typeof(TrickList)).GetComponent<TrickList>();
        list._trickPopup = popup;
        Set(list, "_content", list.transform);
        Set(list, "_elementPrefab", Engine.Prefab(() =>
        {
            var element = UI("TrickElement", null, typeof(Image), typeof(Button), typeof(TrickListElement)).GetComponent<TrickListElement>();
            Set(element, "_pointsLabel", Label("Points", element.transform, ""));
            Set(element, "_levelLabel", Label("Level", element.transform, ""));
            Set(element, "_image", UI("Card", element.transform, typeof(RawImage)).GetComponent<RawImage>());
            Set(element, "_locked", UI("Locked", element.transform, typeof(Image)));
            Set(element, "_unlocked", UI("Unlocked", element.transform, typeof(Image)));
            return element.gameObject;
        }).GetComponent<TrickListElement>());
    }

    static ProgressBar MenuProgress(string name, Transform parent)
    {
        // A progress bar is a label plus a fill image, used by the trick popup for accuracy and
        // perfects.
        var bar = UI(name, parent, typeof(ProgressBar)).GetComponent<ProgressBar>();
        bar._text = Label("Label", bar.transform, "");
        bar._fillMask = UIImage("Fill", bar.transform);
        return bar;
    }

    // The customization screen: category tabs (a radio group; the ball tab swaps the item list for the ball list),
    // the arrows and name label both lists share, their buy buttons, the ball's buff icons and their details.
    // Built inactive so every field is set before the scripts wake; both lists start disabled: the tabs enable one.
    static void BuildCustomization(PanelManager manager)
    {
        var panel = UI("CustomizationPanel", manager.transform, typeof(CanvasGroup), typeof(Panel)).GetComponent<Panel>();
        // Like the main menu, customization sets itself as the manager's first panel. Only the
        // state being built writes this field.
        Set(manager, "_firstOpen", panel);
        // Done is a PlayButton sent back to GameState.MainMenu.
        TextButton("CustomizationDoneButton", panel.transform, "Done").gameObject.AddComponent<PlayButton>().state = GameState.MainMenu;
        var shop = UI("Customizer", panel.transform);
        shop.SetActive(false);
        UI("CameraRotateArea", shop.transform, typeof(Image), typeof(CameraRotateButton));
        var next = TextButton("CustomizationNextButton", shop.transform, ">");
        var prev = TextButton("CustomizationPrevButton", shop.transform, "<");
        var label = Label("ItemName", shop.transform, "");
        var background = UIImage("Background", shop.transform);
        // Both lists share one pair of arrows, one name label and one background. Each list starts
        // disabled, so that only the list a tab enables drives those shared controls. Both lists
        // loop and colour the background white or gray.
        Action<Component> cycle = list =>
        {
            ((Behaviour)list).enabled = false;
            Set(list, "_nextButton", next);
            Set(list, "_prevButton", prev);
            Set(list, "_elementLabel", label);
            Set(list, "_looping", true);
            Set(list, "background", background);
            Set(list, "activeColor", Color.white);
            Set(list, "inactiveColor", Color.gray);
        };
        var items = UI("ItemList", shop.transform, typeof(AppearanceCylceList)).GetComponent<AppearanceCylceList>();
        cycle(items);
        // The item list has a single buy button, while the ball list below has separate gem and
        // coin buttons and a level requirement label.
        Set(items, "_buyButton", ShopBuyButton("CustomizationBuyButton", shop.transform));
        var balls = UI("BallList", shop.transform, typeof(BallCycleList)).GetComponent<BallCycleList>();
        cycle(balls);
        Set(balls, "_gemButton", ShopBuyButton("BallGemsButton", shop.transform));
        Set(balls, "_coinButton", ShopBuyButton("BallCoinsButton", shop.transform));
        Set(balls, "_levelReqLabel", Label("LevelRequired", shop.transform, ""));
        Set(balls, "_buffWindow", BuffWindow("BuffWindow", shop.transform, false));
        // The detailed buff window is an inactive Panel under the manager. Its X button pops it,
        // and the "?" button calls ShowDetails on the ball list.
        var details = BuffWindow("BuffDetailsPanel", manager.transform, true);
        MenuCall(TextButton("BuffDetailsCloseButton", details.transform, "X"), details.GetComponent<Panel>(), "Pop");
        Set(balls, "_buffDetailed", details);
        MenuCall(TextButton("BallDetailsButton", shop.transform, "?"), balls, "ShowDetails");

        var tabs = UI("CategoryTabs", shop.transform, typeof(HorizontalLayoutGroup), typeof(RadioGroup)).GetComponent<RadioGroup>();
        // One radio tab per appearance category. Each tab tells the item list its category, and
        // Body is the one selected at start.
        foreach (AppearanceAsset.AssetCategory category in Enum.GetValues(typeof(AppearanceAsset.AssetCategory)))
        {
            var tab = TabRadio(category + "TabButton", tabs.transform, typeof(RadioButton));
            var call = tab.gameObject.AddComponent<AppearanceCategoryButton>();
            call.list = items;
            call.category = category;
            if (category == AppearanceAsset.AssetCategory.Body)
            {
                Set(tabs, "_startsSelected", tab);
            }
        }
        // The ball tab comes after the category tabs. The cast holds because TabRadio adds the
        // type it is given.
        var ballTab = (BallRadioButton)TabRadio("BallTabButton", tabs.transform, typeof(BallRadioButton));
        ballTab.ballList = balls;
        ballTab.appearanceList = items;
        // Activating the customizer wakes every script on it at once, with all its fields already
        // set.
        shop.SetActive(true);
    }

    static RadioButton TabRadio(string name, Transform parent, Type type)
    {
        // The caption is the name without "TabButton", e.g. "BodyTabButton" is captioned "Body".
        var tab = TextButton(name, parent, name.Replace("TabButton", ""));
        var radio = (RadioButton)tab.gameObject.AddComponent(type);
        Set(radio, "_selectionImage", UIImage("Selection", tab.transform));
        return radio;
    }

    static BuyButton ShopBuyButton(string name, Transform parent)
    {
        // A CanvasGroup is added before the BuyButton. The button's own Image becomes its
        // background, dimmed with the inactive material.
        var button = TextButton(name, parent, "").gameObject.AddComponent<CanvasGroup>().gameObject.AddComponent<BuyButton>();
        Set(button, "_background", button.GetComponent<Image>());
        Set(button, "_inactiveMaterial", Resources.Load<Material>("UI/Inactive"));
        return button;
    }

    // A ball's buffs: one icon (cloned for more); the detailed one is a panel with the ball's name and descriptions.
    static BuffDetailWindow BuffWindow(string name, Transform parent, bool detailed)
    {
        // Only the detailed window is a Panel, and it starts inactive. The inline one shows under
        // the customizer.
        var window = UI(name, parent, typeof(CanvasGroup), typeof(VerticalLayoutGroup));
        if (detailed)
        {
            window.SetActive(false);
            window.AddComponent<Panel>();
        }
        // A single icon is built as the prototype. The window's BuffDetailWindow receives it as
        // _buffIconPrototype.
        var icon = UI("BuffIcon", window.transform, typeof(BuffIcon)).GetComponent<BuffIcon>();
        Set(icon, "_image", UIImage("Image", icon.transform));
        Set(icon, "_label", Label("Label", icon.transform, ""));
        var buffs = window.AddComponent<BuffDetailWindow>();
        Set(buffs, "_buffIconPrototype", icon);
        Set(buffs, "_header", Label("Header", window.transform, ""));
        Set(buffs, "_detailed", detailed);
        return buffs;
    }

    // The overlay over the Social page until the unlock level; a tap on it shakes the lock.
    static void BuildSocialLock(Transform social)
    {
        // The lock sits beside the Social page under the same parent and holds the page's
        // GameObject. Its icon, level value and description are set by LockSocialPanel.
        var lockPanel = UI("LockSocialPanel", social.parent, typeof(CanvasGroup), typeof(Image), typeof(Button), typeof(LockSocialPanel)).GetComponent<LockSocialPanel>();
        lockPanel._socialPanel = social.gameObject;
        lockPanel._icon = UI("LockIcon", lockPanel.transform, typeof(Image)).transform;
        lockPanel._levelValue = Label("LevelValue", lockPanel.transform, "");
        lockPanel._levelDescription = Label("LevelDescription", lockPanel.transform, "");
    }

    // The quests of the Missions page: the list of active quests and the countdown to the next one.
    static void BuildQuests(Transform missions)
    {
        // The quest list and the next-quest counter share the QuestsPanel object on the Missions
        // page.
        var quests = UI("QuestsPanel", missions, typeof(QuestsPanel));
        var list = UI("QuestList", quests.transform, typeof(VerticalLayoutGroup), typeof(QuestList)).GetComponent<QuestList>();
        Set(list, "_content", list.transform);
        Set(list, "_elementPrefab", Engine.Prefab(() =>
        {
            var row = UI("QuestRow", null, typeof(QuestUIElement)).GetComponent<QuestUIElement>();
            row.Description = Label("Description", row.transform, "");
            row.ProgressLabel = Label("Progress", row.transform, "");
            row.ProgressSlider = UIImage("ProgressBar", row.transform);
            // Each row's Skip button calls RemoveQuest on its own row.
            var skip = TextButton("SkipQuestButton", row.transform, "Skip");
            MenuCall(skip, row, "RemoveQuest");
            return row.gameObject;
        }).GetComponent<QuestUIElement>());
        var counter = UI("NextQuestCounter", quests.transform, typeof(Counter));
        Label("Label", counter.transform, "");
    }

    // What the inspector wires on a button: a tap calls a public method of a target (none: the scene's InAppManager),
    // with a string argument where one is given.
    static void MenuCall(Button button, Component target, string method, string argument = null)
    {
        // The button listener reads these fields only when tapped. Awake may already have run
        // inside AddComponent, so filling the fields afterwards still works.
        var call = button.gameObject.AddComponent<MenuButtonCall>();
        call.target = target;
        call.method = method;
        call.argument = argument;
    }

    class MenuButtonCall : MonoBehaviour
    {
        public Component target;
        public string method;
        public string argument;

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                // The != check goes through Unity's operator, so a destroyed target also falls
                // back to InAppManager.
                var to = target != null ? target : Manager<InAppManager>.Instance;
                // The name must match exactly one public method whose parameters fit: none without
                // an argument, one string with one. For example, ClosePopup on the item popup, or
                // BuyInApp(productId) on InAppManager.
                to.GetType().GetMethod(method).Invoke(to, argument == null ? null : new object[] { argument });
            });
        }
    }

    class JoinsAfterBoot : MonoBehaviour
    {
        public PanelManager manager;

        void Awake()
        {
            // Subscribing in Awake makes the panel join when boot ends, even though it was built
            // before boot finished.
            BootStrapper.BootDone += Join;
        }

        void OnDestroy()
        {
            // Unsubscribing again here is harmless if Join has already removed the handler, and
            // keeps a destroyed panel from being called.
            BootStrapper.BootDone -= Join;
        }

        // Initialized while still open (its cells are found only then), then moved under its manager, closed.
        void Join()
        {
            // Removing the handler first makes Join run at most once per panel.
            BootStrapper.BootDone -= Join;
            var panel = GetComponent<Panel>();
            panel.Initialize(manager);
            // Passing false keeps the panel's local layout values when it moves under the manager.
            transform.SetParent(manager.transform, false);
            panel.Close();
        }
    }

    // What the inspector wires on a main-menu tab button: a tap asks the menu switcher for its page.
    class MenuTabCall : MonoBehaviour
    {
        public MainMenuPanels panel;

        [Inject]
        MenuSwitcherService _menuSwitcher;

        void Start()
        {
            // The lambda reads the injected switcher only when tapped, so the switcher needs to be
            // injected only by the first tap.
            GetComponent<Button>().onClick.AddListener(() => _menuSwitcher.MenuSwitchRequest(panel));
        }
    }
}
