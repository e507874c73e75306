using System;
using System.Collections.Generic;
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zenject;
using Xunit;
using static Tests.GameRun;
using Object = UnityEngine.Object;

namespace Tests
{
    // The main menu's economy, shop, monetization and retention features through the host's menu panels.
    [Collection("Engine")]
    public class EconomyTests : IDisposable
    {
        public void Dispose()
        {
            GameHost.ShutDown();
            UnbiasedTime.Offset = TimeSpan.Zero;
        }

        static T Resolve<T>() => Object.FindObjectOfType<SceneContext>().Container.Resolve<T>();

        // A player (a returning one: onboarding done) with this wallet enters the main menu, its popups closed if asked.
        static void EnterMenu(int coins, int gems, bool onboarded = true, bool closeModals = false)
        {
            Boot();
            if (onboarded)
            {
                Meta.ReplaceOnboardingState(OnboardingState.Done);
            }
            Do("AddCoins " + (coins - CurrencyManager.Coins));
            Do("AddGems " + (gems - CurrencyManager.Gems));
            Resolve<GameStateService>().RequestStateChange(GameState.MainMenu);
            Do("wait 30");
            Assert.Equal(GameState.MainMenu, Meta.gameState.current);
            if (closeModals)
            {
                CloseModals();
            }
        }

        // Out to an endless run and back to the menu, as a day's return does.
        static void Reenter(int frames)
        {
            Resolve<GameStateService>().RequestStateChange(GameState.Endless);
            Do("wait " + frames);
            Resolve<GameStateService>().RequestStateChange(GameState.MainMenu);
            Do("wait " + frames);
        }

        static bool Active(string name) => Object.FindObjectsOfType<Button>().Any(b => b.gameObject.name == name);

        // Clicks on these buttons in turn; each must be on the screen.
        static void Click(params string[] names)
        {
            foreach (var name in names)
            {
                var result = Do("click " + name);
                Assert.False(result.StartsWith("no button named"), result);
            }
        }

        // The buttons of the top modal window, in order; a click on one of them.
        static Button[] ModalButtons() => Object.FindObjectsOfType<ModalLayout>().Last()._buttonsPanelTransform.GetComponentsInChildren<Button>();

        static string ModalHeader()
        {
            var layouts = Object.FindObjectsOfType<ModalLayout>();
            return layouts.Length == 0 ? null : layouts.Last()._header.text;
        }

        static void ModalClick(int index)
        {
            ModalButtons()[index].onClick.Invoke();
            Do("wait 2");
        }

        static void CloseAlerts()
        {
            GameRun.CloseAlerts();
            Assert.True(ShrekinhioAlertManager.Instance.IsEmpty);
        }

        static void CloseModals()
        {
            ModalManager.CloseAllModals();
            Do("wait 2");
        }

        // The device's back key, pressed and lifted.
        static void Back()
        {
            Engine.SetKey(KeyCode.Escape, true);
            Do("wait 1");
            Engine.SetKey(KeyCode.Escape, false);
            Do("wait 1");
        }

        [Fact]
        public void TabsSwitchTheMenuPagesBackReturnsToPlayAndSocialIsLockedBelowItsLevel()
        {
            EnterMenu(0, 0, false, true);
            Assert.Equal((int)MainMenuPanels.Play, TabPanelsContainer.currentlyFocusedPanel);
            Click("ShopTabButton");
            Assert.Equal((int)MainMenuPanels.Shop, TabPanelsContainer.currentlyFocusedPanel);
            Meta.flagBlockInterstitialAd = true;
            Click("SocialTabButton");
            Assert.Equal((int)MainMenuPanels.Social, TabPanelsContainer.currentlyFocusedPanel);
            Assert.False(Meta.flagBlockInterstitialAd);
            var lockGroup = Object.FindObjectOfType<LockSocialPanel>().GetComponent<CanvasGroup>();
            Assert.Equal(1f, lockGroup.alpha);

            // The device's back key returns to the Play page, and on Play asks to quit.
            Back();
            Assert.Equal((int)MainMenuPanels.Play, TabPanelsContainer.currentlyFocusedPanel);
            Back();
            Assert.Equal(2, ModalButtons().Length);
            Do("click ModalButton(Clone)#2");
            Assert.Null(ModalHeader());
            Do("LevelUpTo 3");
            Reenter(10);
            Assert.Equal(0f, lockGroup.alpha);
            Assert.False(Engine.QuitRequested);
            Back();
            Do("click " + LocalizationManager.GetLocalizedText("YES"));
            Assert.True(Engine.QuitRequested);
        }

        // Below its level the Social page lies under its lock (alpha 0, no raycasts): its buttons are neither listed nor clicked.
        [Fact]
        public void BelowItsLevelTheSocialPagesButtonsCannotBeClicked()
        {
            EnterMenu(0, 0, false, true);
            Click("SocialTabButton");
            Assert.DoesNotContain("TeamTabButton", Do("screen"));
            Assert.StartsWith("no ", Do("click TeamTabButton"));
        }

        [Fact]
        public void GemsBuyCoinPacksAfterConfirmingAndTooFewGemsShowTheNoGemsAlert()
        {
            EnterMenu(0, 60, false, true);
            Click("ConvertCoinsButton2");
            ModalClick(0);
            Assert.Equal(1500, CurrencyManager.Coins);
            Assert.Equal(10, CurrencyManager.Gems);
            Click("ConvertCoinsButton1");
            Assert.Null(ModalHeader());
            Assert.NotNull(Object.FindObjectOfType<Zalvevex.GUI.FloatingAlert>());
            Assert.Equal(1500, CurrencyManager.Coins);
            Assert.Equal(10, CurrencyManager.Gems);
        }

        [Fact]
        public void PowerupPacksAreBoughtForCoinsAndAnUnaffordablePackOffersTheShop()
        {
            EnterMenu(150, 0, false, true);
            var lives = ConsumableManager.ItemCount("life");
            Click("BuyLifeButton");
            Assert.Equal(3, ModalButtons().Length);
            ModalClick(0);
            Assert.Equal(lives + 1, ConsumableManager.ItemCount("life"));
            Assert.Equal(110, CurrencyManager.Coins);
            CloseModals();
            Click("BuyFocusButton");
            ModalClick(2);
            Assert.Equal(110, CurrencyManager.Coins);
            Assert.Equal(0, ConsumableManager.ItemCount("focus"));
            Assert.Equal(LocalizationManager.GetLocalizedText("store_no_coins"), ModalHeader());
        }

        // Day 1 opens on entering the menu and is claimed once; the next day gives day 2; after a missed day the
        // streak is bought back with gems (too few offers gems), or given up back to the week's first day.
        [Fact]
        public void DailyRewardsOpenOnTheMenuClaimOncePerDayAndAMissedDayIsBoughtBackOrReset()
        {
            EnterMenu(0, 0);
            var daily = Manager<DailyRewardsManager>.Instance;
            CloseModals();
            Assert.False(Active("DailyRewardsHomeButton"));
            Click("DailyRewardsClaimButton");
            Assert.Equal(100, CurrencyManager.Coins);
            Assert.Equal(2, daily.RewardNum);
            Assert.False(Active("DailyRewardsClaimButton"));
            Click("DailyRewardsHomeButton");
            Assert.True(Active("ShopTabButton"));
            Do("clock 1440");
            Reenter(5);
            var experience = Meta.playerExperience.value.Value;
            Click("DailyRewardsClaimButton");
            Assert.Equal(experience + 50, Meta.playerExperience.value.Value);
            Assert.Equal(3, daily.RewardNum);
            Do("clock 4320");
            Reenter(5);
            Assert.True(daily.IsRewardMissed());
            Click("ContinueStreakGemsButton");
            Assert.Equal(3, daily.RewardNum);
            Assert.NotNull(ModalHeader());
            CloseModals();
            Do("AddGems 25");
            Click("ContinueStreakGemsButton");
            Assert.Equal(5, CurrencyManager.Gems);
            Assert.True(daily.IsRewardReady && !daily.IsRewardMissed());
            Click("DailyRewardsClaimButton");
            Assert.Equal(100 + 250, CurrencyManager.Coins);
            Do("clock 5760");
            Reenter(5);
            Click("ContinueStreakCloseButton");
            Assert.Equal(1, daily.RewardNum);
            Reenter(5);
            Click("DailyRewardsClaimButton");
            Assert.Equal(2, daily.RewardNum);
            Assert.Equal(100 + 250 + 100, CurrencyManager.Coins);
        }

        // A gift is added every period up to the cap; with none waiting it cannot be clicked, one with a gift opens a pack.
        [Fact]
        public void FreeGiftsRefillOverTimeAndAClaimOpensAnAwardsPack()
        {
            EnterMenu(0, 0, false);
            ModalClick(0);
            CloseAlerts();
            var gifts = Resolve<FreeAwardsService>();
            var period = GameConfig.Instance.freeAwardsConfig.periodRequiredToAddOneAward;
            Assert.Equal(1, gifts.FreeAwardsCount);
            Click("FreeGiftButton");
            Do("wait 30");
            Assert.Equal(0, gifts.FreeAwardsCount);
            Click("AlertOpenPackButton");
            CloseAlerts();
            Assert.StartsWith("no button named", Do("click FreeGiftButton"));
            Assert.Equal(0, gifts.FreeAwardsCount);
            Do("clock " + ((2 * period + 5) / 60f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Do("wait 70");
            Assert.Equal(2, gifts.FreeAwardsCount);
            Do("clock " + ((8 * period - 5) / 60f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Do("wait 70");
            Assert.Equal(GameConfig.Instance.freeAwardsConfig.maxNumberOfAwards, gifts.FreeAwardsCount);
        }

        // A world is bought with gems after confirming, too few gems offer the gem shop, and an owned world loads.
        [Fact]
        public void WorldsAreBoughtWithGemsAndAnOwnedWorldLoads()
        {
            EnterMenu(0, 200, false, true);
            var elements = Object.FindObjectsOfType<Zalvevex.GUI.LocationUIElement>();
            Assert.Equal(3, elements.Length);
            Func<string, Button> world = id => elements.First(e => e.DataCache.id == id).GetComponent<Button>();
            world("Rooftop").onClick.Invoke();
            ModalClick(0);
            Assert.Equal(200, CurrencyManager.Gems);
            Assert.Equal(LocalizationManager.GetLocalizedText("store_no_gems"), ModalHeader());
            CloseModals();
            world("Beach").onClick.Invoke();
            ModalClick(0);
            Assert.Equal(50, CurrencyManager.Gems);
            world("Beach").onClick.Invoke();
            Do("wait 120");
            Assert.Equal("Beach", Meta.currentLocation.value.id);
        }

        // Every trick shows by level, locked below the player's level; an unlocked one opens its stats.
        [Fact]
        public void TheTrickListShowsLockedAndUnlockedTricksAndOpensAnUnlockedTricksStats()
        {
            EnterMenu(0, 0, false, true);
            Click("TricksTabButton");
            var tricks = Resolve<TricksService>();
            var elements = Object.FindObjectsOfType<Zalvevex.GUI.TrickListElement>();
            Assert.True(elements.Length > 3);
            var unlocked = elements.Where(e => tricks.IsTrickUnlocked(e.DataCache.TrickHash, false)).ToArray();
            Assert.NotEmpty(unlocked);
            Assert.True(unlocked.Length < elements.Length);
            Assert.All(elements, e => Assert.Equal(unlocked.Contains(e), e.transform.Find("Unlocked").gameObject.activeSelf));
            elements.First(e => !unlocked.Contains(e)).GetComponent<Button>().onClick.Invoke();
            Assert.False(Object.FindObjectOfType<TrickPopup>() != null);
            unlocked[0].GetComponent<Button>().onClick.Invoke();
            Do("wait 2");
            Assert.Equal(unlocked[0].DataCache.LocalizedName, Object.FindObjectOfType<TrickPopup>()._trickName.text);
        }

        // The store stand-in declines: gems and remove-ads stay unbought; a paid gem pack (a test completes it) gives its gems once,
        // a paid remove-ads hides its stub.
        [Fact]
        public void GemPacksAndRemoveAdsGoToTheStoreWhichDeclinesAndAPaidRemoveAdsHidesItsOffer()
        {
            EnterMenu(0, 0, false, true);
            var failed = new System.Collections.Generic.List<string>();
            InAppManager.OnPurchaseFailed.Add(failed.Add);
            Click("GemPack550Button", "RemoveAdsButton");
            Assert.Equal(0, CurrencyManager.Gems);
            Assert.False(Manager<RemoveAdsManager>.Instance.MicropaymentPurchased);
            Assert.Equal(2, failed.Count);
            Assert.True(Active("RemoveAdsButton"));
            UnityEngine.Purchasing.StandInStore.CompleteNextPurchaseForTest("gems_100");
            Click("GemPack100Button", "GemPack100Button");
            Assert.Equal(100, CurrencyManager.Gems);
            UnityEngine.Purchasing.StandInStore.CompleteNextPurchaseForTest("com.zalvevexinteractive.kickerinhoworld.disableads");
            Click("RemoveAdsButton");
            Assert.True(Manager<RemoveAdsManager>.Instance.MicropaymentPurchased && PersistentStorage.GetBool("tbs.isPayingUser"));
            Assert.False(Active("RemoveAdsButton"));
        }

        // Offered once on the menu; refused, a reminder replaces the gift button and offers it again; watched, the ball is given.
        [Fact]
        public void TheInitialOfferGivesItsBallForAnAdAndItsReminderOffersItAgain()
        {
            EnterMenu(0, 0, false);
            Assert.Equal(LocalizationManager.GetLocalizedText("INITIAL_OFFER_HEADER"), ModalHeader());
            CloseModals();
            Assert.False(Active("FreeGiftButton"));
            Click("InitialOfferReminderButton");
            var ball = BallController.Instance.GetBallByName(GameConfig.Instance.initialOfferConfig.rewardBallName);
            Assert.False(ball.IsOwned);
            ModalClick(0);
            CloseAlerts();
            Assert.True(ball.IsOwned);
            Assert.Same(ball, BallController.Instance.EquippedBall);
            Assert.False(Active("InitialOfferReminderButton"));
            Assert.True(Active("FreeGiftButton"));
        }

        // The Missions page lists the active quests; a skip is confirmed first (No keeps it); endless tricks advance a quest.
        [Fact]
        public void QuestsAreListedAndASkippedQuestIsRemovedAfterConfirming()
        {
            EnterMenu(0, 0, false, true);
            Click("MissionsTabButton");
            var quests = Manager<QuestManager>.Instance;
            var rows = Object.FindObjectsOfType<Zalvevex.GUI.QuestUIElement>();
            Assert.Equal(quests.ActiveQuests.Count, rows.Length);
            Assert.True(rows.Length > 1);
            var skipped = rows[0].DataCache;
            Click("SkipQuestButton");
            ModalClick(1);
            Assert.Contains(skipped, quests.ActiveQuests);
            Click("SkipQuestButton");
            ModalClick(0);
            Assert.DoesNotContain(skipped, quests.ActiveQuests);
            Assert.Equal(quests.ActiveQuests.Count, Object.FindObjectsOfType<Zalvevex.GUI.QuestUIElement>().Length);

            // Tricks made in an endless run count towards the endless quest.
            var endless = quests.ActiveQuests.OfType<QuestEndless>().First();
            var progress = endless.CurrentProgress;
            EnterEndlessAndStartRound();
            PlayTrick();
            PlayTrick();
            Assert.True(endless.CurrentProgress >= progress + 2 || !quests.ActiveQuests.Contains(endless), endless.CurrentProgress + "/" + endless.GoalProgress);
        }

        // A returning player's saved quests fill the slots before the boot's first quest update: a pause then posts no new-quest reminder.
        [Fact]
        public void AReturningPlayerWithFullQuestSlotsGetsNoNewQuestReminderAtPause()
        {
            EnterMenu(0, 0, false, true);
            Assert.True(Manager<QuestManager>.Instance.IsMaxQuestNumber());
            var folder = Engine.PersistentDataPath;
            GameHost.Quit();
            Boot(folder);
            AndroidNotifications.Scheduled.Clear();
            Do("pause");
            Assert.DoesNotContain(AndroidNotifications.Scheduled, n => n.Id == GameConfig.Instance.notificationConfig.GetByName("Quests").id);
        }

        // Items are previewed by category; bought with coins or gems they stay on, too few coins are refused and the preview reverts.
        [Fact]
        public void CustomizationItemsAreBoughtForCoinsOrGemsAndTooFewCoinsAreRefused()
        {
            EnterMenu(500, 40, false, true);
            Click("CustomizeButton");
            Func<AppearanceAsset.AssetCategory, AppearanceAsset> worn = AppearanceManager.Instance.EquippedItem;
            Click("HairTabButton", "CustomizationNextButton");
            var mohawk = worn(AppearanceAsset.AssetCategory.Hair);
            Click("CustomizationBuyButton");
            Assert.True(mohawk.IsOwned && CurrencyManager.Coins == 100);
            Click("TorsoTabButton", "CustomizationNextButton", "CustomizationBuyButton");
            Assert.Equal(LocalizationManager.GetLocalizedText("store_no_coins"), ModalHeader());
            Assert.False(worn(AppearanceAsset.AssetCategory.Torso).IsOwned);
            CloseModals();
            Click("CustomizationNextButton");
            var hoodie = worn(AppearanceAsset.AssetCategory.Torso);
            Click("CustomizationBuyButton");
            Assert.True(hoodie.IsOwned && CurrencyManager.Gems == 0 && CurrencyManager.Coins == 100);
            Click("CustomizationNextButton", "CustomizationDoneButton");
            Assert.Same(mohawk, worn(AppearanceAsset.AssetCategory.Hair));
            Assert.Same(hoodie, worn(AppearanceAsset.AssetCategory.Torso));
            Do("Save");
            Assert.Contains("Torso.Hoodie", PersistentStorage.GetStringList("tbs.appearance.equipped"));
        }

        // Below a ball's level its coin price only explains the level, gems buy it; equipped, its buff works.
        [Fact]
        public void BallsAreBoughtWithGemsBelowTheirLevelAndTheEquippedBallsBuffIsActive()
        {
            EnterMenu(500, 50, false, true);
            Click("CustomizeButton", "BallTabButton", "CustomizationNextButton", "BallCoinsButton");
            Assert.Equal(LocalizationManager.GetLocalizedText("higher_level_required_header"), ModalHeader());
            CloseModals();
            Click("CustomizationNextButton");
            var fire = BallController.Instance.EquippedBall;
            Assert.Equal("10%", Object.FindObjectOfType<Zalvevex.GUI.BuffIcon>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Click("BallGemsButton");
            Assert.True(fire.IsOwned && CurrencyManager.Gems == 0 && CurrencyManager.Coins == 500);
            Click("CustomizationDoneButton");
            Assert.Same(fire, BallController.Instance.EquippedBall);
            Assert.Contains(Meta.GetEntities(MetaMatcher.GameStateListener), e => e.gameStateListener.listener is PointBuff);
        }

        // Coins got in the menu are kept when the app is paused, with no save: the returning player starts with them.
        [Fact]
        public void CoinsGotInTheMenuAreKeptThroughAPauseForTheNextStart()
        {
            EnterMenu(100, 0, false, true);
            var folder = Engine.PersistentDataPath;
            Do("AddCoins 50");
            Do("pause");
            Boot(folder);
            Assert.Equal(150, CurrencyManager.Coins);
        }

        // An unowned ball tried on and left with Done is taken off (its buff's listener goes as the menu is told) and play goes on.
        [Fact]
        public void AnUnownedBallTriedOnAndLeftWithDoneIsTakenOffAndPlayGoesOn()
        {
            EnterMenu(500, 0, false, true);
            var classic = BallController.Instance.EquippedBall;
            Click("CustomizeButton", "BallTabButton", "CustomizationNextButton", "CustomizationNextButton", "CustomizationDoneButton");
            Assert.Same(classic, BallController.Instance.EquippedBall);
            Click("PlayButton");
            Assert.Equal(GameState.Endless, Meta.gameState.current);
            Assert.Empty(Engine.Exceptions);
        }

        // The shop page's ball list: a tap tries a ball on and a confirm buys it; too few gems open the gem shop and
        // a cancel puts the old ball back; a bought ball stays on, and an owned one is equipped by a tap.
        [Fact]
        public void TheShopBallListBuysABallAfterConfirmingRefusesTooFewGemsAndEquipsOwnedBalls()
        {
            EnterMenu(0, 40, false, true);
            Click("ShopTabButton", "BallShopButton");
            var elements = Object.FindObjectsOfType<Zalvevex.GUI.BallListElement>();
            Assert.Equal(BallController.Instance.ItemConfig.Count(), elements.Length);
            Func<string, Button> ball = name => elements.First(e => e.DataCache.name == name).GetComponent<Button>();
            var classic = BallController.Instance.EquippedBall;
            Assert.False(ball(classic.name).interactable);
            ball("Fire").onClick.Invoke();
            Assert.Equal(LocalizationManager.GetLocalizedText("Confirm_Buy"), ModalHeader());
            ModalClick(0);
            Assert.NotNull(Object.FindObjectOfType<Zalvevex.GUI.InAppPanel>());
            var fire = BallController.Instance.GetBallByName("Fire");
            Assert.False(fire.IsOwned);
            Assert.Equal(40, CurrencyManager.Gems);
            CloseModals();
            Assert.Same(classic, BallController.Instance.EquippedBall);
            Do("AddGems 10");
            ball("Fire").onClick.Invoke();
            ModalClick(0);
            Assert.True(fire.IsOwned && CurrencyManager.Gems == 0);
            Assert.Null(ModalHeader());
            Assert.Same(fire, BallController.Instance.EquippedBall);
            ball(classic.name).onClick.Invoke();
            Assert.Same(classic, BallController.Instance.EquippedBall);
            Assert.True(ball("Fire").interactable && !ball(classic.name).interactable);
        }

        // From the endless idle screen: a run of this many tricks, a miss, and back to idle by Replay.
        static void Run(int tricks)
        {
            Do("tap left");
            Do("wait 30");
            for (int i = 0; i < tricks; i++)
            {
                PlayTrick();
            }
            Miss();
            Do("wait 200");
            Do("click ReviveNoButton");
            Do("wait 200");
            Do("click ReplayButton");
            Do("wait 30");
        }

        // An interstitial comes at a replay after 2 proper runs (5+ tricks) and 60 s since the last; remove-ads stops them.
        [Fact]
        public void InterstitialsArePacedByRunsAndSecondsAndRemoveAdsStopsThem()
        {
            Boot();
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            var ads = new List<AdProvider.AdType>();
            Meta.GetGroup(MetaMatcher.AdStart).OnEntityAdded += (g, e, i, c) => ads.Add(e.adStart.adType);
            ToMainMenu();
            Do("click PlayButton");
            Do("wait 60");
            Run(5);
            Run(2);
            Run(5);
            Assert.Empty(ads);
            Do("wait 1800");
            Run(5);
            Assert.Equal(new[] { AdProvider.AdType.Interstitial }, ads);
            Assert.Equal(RoundState.Idle, Round);
            Do("BuyDisableAds");
            Do("wait 3600");
            Run(5);
            Run(5);
            Assert.Single(ads);
        }

        // Asked once on a tap; agreed, a scheduled reminder is posted (out of the quiet hours) while paused and cancelled on resume.
        [Fact]
        public void NotificationsAreAskedOnceAndRemindersArePostedOnPauseOutsideTheQuietHours()
        {
            EnterMenu(0, 0, false, true);
            AndroidNotifications.Scheduled.Clear();
            Click("NotificationsButton");
            Assert.Equal(LocalizationManager.GetLocalizedText("Notifications"), ModalHeader());
            ModalClick(0);
            Click("NotificationsButton");
            Assert.Null(ModalHeader());
            Do("ScheduleQuests 60");
            var service = Resolve<NotificationService>();
            Do("pause");
            Assert.Contains(AndroidNotifications.Scheduled, n => n.Id == GameConfig.Instance.notificationConfig.GetByName("Quests").id);
            Do("resume");
            Assert.Empty(AndroidNotifications.Scheduled);
            var night = new DateTime(2030, 1, 1, 23, 0, 0);
            service.ScheduleNotification(night, "Match");
            service.ScheduleNotification(night, "NearMatchEnd", night.AddHours(8));
            Assert.Equal(new DateTime(2030, 1, 2, 9, 0, 0), service.scheduledNotifications["Match"]);
            Assert.Equal(new DateTime(2030, 1, 1, 22, 0, 0), service.scheduledNotifications["NearMatchEnd"]);
        }

        // At level 3, three runs of 15+ tricks in a row (a short one does not count) bring the popup at the next idle; Rate opens the store.
        [Fact]
        public void RateUsIsAskedAfterThreeGoodRunsInARowAndRateOpensTheStoreOnce()
        {
            Boot();
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            Do("LevelUpTo 3");
            ToMainMenu();
            Do("click PlayButton");
            Do("wait 60");
            foreach (var tricks in new[] { 2, 15, 15 })
            {
                Run(tricks);
            }
            Assert.Null(ModalHeader());
            Run(15);
            Assert.Equal(LocalizationManager.GetLocalizedText("Rate_Header"), ModalHeader());
            Do("click " + LocalizationManager.GetLocalizedText("RATE_US_POPUP_RATE"));
            Assert.Contains(Engine.OpenedUrls, u => u.Contains(Application.identifier));
            Assert.True(PersistentStorage.GetBool("tbs.rateUs.ratedUs", false));
        }
    }
}
