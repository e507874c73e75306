using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Zalvevex;
using Zalvevex.Common;
using Zenject;
using Xunit;

namespace Tests
{
    // Tricks, TreasureData, ads and in-app purchases, each through the game's installers, systems and data.
    [Collection("Engine")]
    public class ModuleTests : System.IDisposable
    {
        class Listener : IUnlockedTrickListener
        {
            public readonly List<int> Counts = new List<int>();
            public void TrickUnlocked(int unlockedTricksCount) => Counts.Add(unlockedTricksCount);
        }

        GameConfig _config;
        Contexts _contexts;

        static readonly System.Type[] TrickScene =
            { typeof(TrickManager), typeof(RandomStateStrategy), typeof(RoundManager), typeof(KickerController), typeof(AppodealProvider) };

        // The test's own save folder: empty at its first Boot, then what it saved.
        readonly string _saves = Path.Combine(Path.GetTempPath(), "T2-" + Path.GetRandomFileName());

        // A fresh engine, contexts and loaded save, then a scene whose SceneContext installs the
        // game's GameInstaller and injects the managers before they wake.
        DiContainer Boot(params System.Type[] managers)
        {
            EndWorld();
            _contexts = Contexts.sharedInstance;
            Engine.PersistentDataPath = _saves;
            PersistentStorage.Load(false);
            _config = Resources.Load<GameConfig>("GameConfig");
            SceneContext sceneContext = null;
            Engine.RegisterScene("ModuleTests", () =>
            {
                var context = new GameObject("SceneContext");
                sceneContext = context.AddComponent<SceneContext>();
                var installer = context.AddComponent<GameInstaller>();
                installer.gameConfig = _config;
                sceneContext.Installers = new List<MonoInstaller> { installer };
                foreach (var type in managers)
                {
                    Spawn(type);
                }
            });
            SceneManager.LoadScene("ModuleTests");
            Engine.Step();
            return sceneContext.Container;
        }

        // The game's restart unhooks the world's static listeners; what follows gets fresh contexts.
        static void EndWorld()
        {
            new GameRestartService(Contexts.sharedInstance).RestartNow();
            Engine.Reset();
            Contexts.sharedInstance = new Contexts();
        }

        public void Dispose()
        {
            EndWorld();
            if (Directory.Exists(_saves))
            {
                Directory.Delete(_saves, true);
            }
        }

        // A manager as the host makes it (values from Resources/Scene/<Type>). Trick templates (with
        // their variants and validators) go under the TrickManager template before the one
        // Instantiate, so its start/fail/success references point at the copies.
        static void Spawn(System.Type type)
        {
            var prefab = Resources.Load("Scene/" + type.Name, type) as Component;
            if (prefab == null)
            {
                var go = new GameObject(type.Name);
                // The kicker drives the avatar's Animator.
                if (type == typeof(KickerController))
                {
                    go.AddComponent<Animator>();
                }
                go.AddComponent(type);
                return;
            }
            if (type == typeof(TrickManager))
            {
                foreach (var definition in Resources.LoadAll<TrickDefinition>("Tricks"))
                {
                    definition.transform.SetParent(prefab.transform, false);
                    foreach (var part in Resources.LoadAll<Component>("Tricks/" + definition.gameObject.name))
                    {
                        part.transform.SetParent(definition.transform, false);
                    }
                }
            }
            Object.Instantiate(prefab.gameObject);
        }

        TrickSystem StartTricks(DiContainer container)
        {
            var systems = new TrickSystem(_contexts, _config);
            systems.IncjectSelfAndChildren(container);
            systems.Initialize();
            return systems;
        }

        int Hash(string trickId) => _config.trickConfig.GetTrick(trickId).TrickHash;

        [Fact]
        public void UnlockedTrickIsSavedAndStillUnlockedAfterALoad()
        {
            var container = Boot(TrickScene);
            var systems = StartTricks(container);
            var tricks = container.Resolve<TricksService>();
            var listener = new Listener();
            _contexts.meta.CreateEntity().AddUnlockedTrickListener(listener);

            tricks.UnlockTrick(Hash("NeckStall"));
            tricks.UnlockTrick(Hash("NeckStall"));
            tricks.UnlockTrick(12345);
            systems.Execute();

            // Only BasicKick starts unlocked; a second unlock and an unknown hash add nothing.
            Assert.Equal(new[] { 2 }, listener.Counts);
            Assert.True(_contexts.meta.flagSaveRequest);
            PersistentStorage.Save();

            container = Boot(TrickScene);
            StartTricks(container);
            tricks = container.Resolve<TricksService>();
            Assert.True(tricks.IsTrickUnlocked(Hash("NeckStall"), false));
            Assert.False(tricks.IsTrickUnlocked(Hash("DoubleKick"), false));
            Assert.Equal(2, _contexts.meta.GetEntities(MetaMatcher.UnlockedTrick).Length);
        }

        [Fact]
        public void TrickLockedByLevelIsNeverPicked()
        {
            var container = Boot(TrickScene);
            StartTricks(container);
            var manager = TrickManager.Instance;
            var neckStall = TrickManager.GetDefinition("NeckStall");
            var basicKick = TrickManager.GetDefinition("BasicKick");

            // Each trick object finds its config entry: the serialized hashes match the ids' hashes.
            Assert.All(manager.TrickDefinitions, d => Assert.Equal(d.Id, d.TrickItem.TrickId));
            Assert.False(manager.IsTransitionValid(manager.startState, neckStall));
            Assert.True(manager.IsTransitionValid(manager.startState, basicKick));
            // With every other trick locked, the random strategy can only repeat BasicKick.
            Assert.All(RandomStateStrategy.Generate(300), p => Assert.Equal(basicKick.TrickHash, p.trickHash));

            container.Resolve<TricksService>().UnlockTrick(neckStall.TrickHash);
            Assert.True(manager.IsTransitionValid(manager.startState, neckStall));
            basicKick.IsEnabled = false;
            Assert.False(manager.IsTransitionValid(manager.startState, basicKick));
        }

        [Theory]
        [InlineData(false, new string[0])]
        [InlineData(true, new[] { "BasicKnee", "BasicHead", "NeckStall", "DoubleKick", "KneeFoot" })]
        public void LevelUpUnlocksEveryLockedTrickUpToTheNextLevel(bool enoughExperience, string[] unlocked)
        {
            var container = Boot(TrickScene);
            StartTricks(container);
            var experience = new ExperienceSystem(_contexts, _config);
            experience.IncjectSelfAndChildren(container);
            experience.Initialize();
            // Outside Endless the round grants no experience, so only the points set here count.
            _contexts.meta.ReplaceGameState(GameState.None, GameState.MainMenu);
            _contexts.meta.ReplaceRoundFinishedEventQueue(new EventChainQueue());
            _contexts.meta.ReplacePlayerLevel(3);
            var points = ExperienceManager.PointsForLevel(4) - (enoughExperience ? 0 : 1);
            _contexts.meta.ReplacePlayerExperience(new SecureInt(points));

            _contexts.meta.ReplaceRoundState(RoundState.Finished);
            experience.Execute();

            var tricks = container.Resolve<TricksService>();
            var nowUnlocked = _config.trickConfig.Tricks.Where(t => !t.StartsUnlocked && tricks.IsTrickUnlocked(t.TrickHash, false));
            Assert.Equal(unlocked, nowUnlocked.Select(t => t.TrickId));
            // The level-up popup and trick alerts are queued only when a level-up is due.
            Assert.Equal(!enoughExperience, _contexts.meta.roundFinishedEventQueue.queue.IsEmpty);
        }

        [Fact]
        public void FinishedAdAndFacebookConnectReachTheTreasureDataWrapper()
        {
            var container = Boot(typeof(AppodealProvider), typeof(UserManager), typeof(NewUnityAnalyticsManager));
            var systems = new TreasureDataSystem(_contexts, _config);
            systems.IncjectSelfAndChildren(container);
            systems.Initialize();
            var wrapper = _contexts.meta.treasureDataWrapper.wrapper;

            container.Resolve<AdFlowController>().RequestRewardedAd(AdPlacements.reviveAd);
            _contexts.meta.CreateEntity().AddFacebookTD("{\"id\":\"7\"}", "{\"detail\":[]}");
            // A round finished outside Endless records no round-end event.
            _contexts.meta.ReplaceGameState(GameState.None, GameState.MainMenu);
            _contexts.meta.ReplaceRoundState(RoundState.Finished);
            Engine.Step();
            systems.Execute();
            systems.Execute();

            // Each event is handed over once; the Facebook entity is used up, the ad-end one is the ad systems'.
            var events = wrapper.PendingEvents;
            Assert.Equal(new object[] { TreasureDataEventNames.adEnd, TreasureDataEventNames.facebookConnected },
                events.Select(e => e[TreasureDataEventKeys.eventName]));
            Assert.Equal("Watched", events[0][TreasureDataEventKeys.status]);
            Assert.Equal(AdPlacements.reviveAd, events[0][TreasureDataEventKeys.category]);
            Assert.Empty(_contexts.meta.GetEntities(MetaMatcher.FacebookTD));
            Assert.Single(_contexts.meta.GetEntities(MetaMatcher.AdEndData));

            container.Resolve<TreasureDataService>().SendEvents();
            systems.Execute();
            Assert.Empty(wrapper.PendingEvents);
            Assert.Equal(2, wrapper.UploadedEvents.Count);
        }

        [Fact]
        public void RewardedAdIsReadyFromStartAndEndsWatchedWithTheReward()
        {
            var container = Boot(typeof(AppodealProvider), typeof(NewUnityAnalyticsManager));
            var ads = container.Resolve<AdFlowController>();
            var loaded = 0;
            ads.OnRewardedVideoLoaded.Add(() => loaded++);
            // Start has run: an ad is ready.
            Assert.True(ads.IsRewardedAdReady());

            var rewards = new List<bool>();
            ads.RequestRewardedAd(AdPlacements.doubleSC, rewards.Add);
            // While that ad shows none is ready: a second request fails at once.
            ads.RequestRewardedAd(AdPlacements.doubleSC, rewards.Add);
            Assert.Equal(new[] { false }, rewards);
            Assert.Contains(_contexts.meta.GetEntities(MetaMatcher.AdStart), e => e.adStart.adType == AdProvider.AdType.Rewarded);
            Assert.All(_contexts.meta.GetEntities(MetaMatcher.AdReady).Where(e => e.adReady.adType == AdProvider.AdType.Rewarded),
                e => Assert.True(e.flagDestroy));

            Engine.Step();
            Assert.Equal(new[] { false, true }, rewards);
            var end = Assert.Single(_contexts.meta.GetEntities(MetaMatcher.AdEndData)).adEndData;
            Assert.Equal((AdProvider.AdType.Rewarded, AdProvider.AdStatus.Watched, AdPlacements.doubleSC), (end.type, end.status, end.placement));
            // The next ad loads once this one closed, and interstitials wait for a new round.
            Assert.True(ads.IsRewardedAdReady());
            Assert.Equal(1, loaded);
            Assert.True(ads.DidRecentlyWatchRewardedAd());
        }

        [Fact]
        public void InAppPurchaseFailsUnpaidAndGrantsGemsOnlyWhenCompleted()
        {
            // The store events are static: handlers left by earlier worlds (InAppSystem never removes its own) are set aside.
            var purchased = InAppManager.OnPurchase;
            var failed = InAppManager.OnPurchaseFailed;
            InAppManager.OnPurchase = new BetterEvent<string>();
            InAppManager.OnPurchaseFailed = new BetterEvent<string>();
            try
            {
                Boot(typeof(AppodealProvider), typeof(InAppManager), typeof(CurrencyManager),
                    typeof(AnalyticsManager), typeof(NewUnityAnalyticsManager));
                new InAppSystem(_contexts, _config).Initialize();
                List<string> paid = new List<string>(), refused = new List<string>();
                InAppManager.OnPurchase.Add(paid.Add);
                InAppManager.OnPurchaseFailed.Add(refused.Add);
                var gems = CurrencyManager.Gems;
                var store = Manager<InAppManager>.Instance;

                store.BuyInApp("gems_100");
                Assert.Equal(new[] { "gems_100" }, refused);
                Assert.Empty(paid);
                Assert.Equal(gems, CurrencyManager.Gems);

                StandInStore.CompleteNextPurchaseForTest("gems_100");
                store.BuyInApp("gems_100");
                store.BuyInApp("gems_100");
                Assert.Equal(new[] { "gems_100" }, paid);
                Assert.Equal(new[] { "gems_100", "gems_100" }, refused);
                Assert.Equal(gems + 100, CurrencyManager.Gems);
            }
            finally
            {
                InAppManager.OnPurchase = purchased;
                InAppManager.OnPurchaseFailed = failed;
            }
        }
    }
}
