using System.Collections.Generic;
using System.Linq;
using Zalvevex;
using Zalvevex.Common;
using Zenject;
using Xunit;
using static Tests.GameRun;
using Object = UnityEngine.Object;

namespace Tests
{
    // Tricks, TreasureData and ads through the booted game's services and systems.
    [Collection("Engine")]
    public class ModuleTests : System.IDisposable
    {
        class Listener : IUnlockedTrickListener
        {
            public readonly List<int> Counts = new List<int>();
            public void TrickUnlocked(int unlockedTricksCount) => Counts.Add(unlockedTricksCount);
        }

        public void Dispose()
        {
            GameHost.ShutDown();
        }

        static T Resolve<T>() => Object.FindObjectOfType<SceneContext>().Container.Resolve<T>();

        static int Hash(string trickId) => GameConfig.Instance.trickConfig.GetTrick(trickId).TrickHash;

        [Fact]
        public void UnlockedTrickIsSavedAndStillUnlockedAfterALoad()
        {
            var folder = Boot();
            var tricks = Resolve<TricksService>();
            var listener = new Listener();
            Meta.CreateEntity().AddUnlockedTrickListener(listener);

            tricks.UnlockTrick(Hash("NeckStall"));
            tricks.UnlockTrick(Hash("NeckStall"));
            tricks.UnlockTrick(12345);
            Do("wait 1");

            // Only BasicKick starts unlocked; a second unlock and an unknown hash add nothing.
            Assert.Equal(new[] { 2 }, listener.Counts);

            // No Save typed and no quit: the unlock's own save request wrote it.
            Boot(folder);
            tricks = Resolve<TricksService>();
            Assert.True(tricks.IsTrickUnlocked(Hash("NeckStall"), false));
            Assert.False(tricks.IsTrickUnlocked(Hash("DoubleKick"), false));
            Assert.Equal(2, Meta.GetEntities(MetaMatcher.UnlockedTrick).Length);
        }

        [Fact]
        public void TrickLockedByLevelIsNeverPicked()
        {
            Boot();
            var manager = TrickManager.Instance;
            var neckStall = TrickManager.GetDefinition("NeckStall");
            var basicKick = TrickManager.GetDefinition("BasicKick");

            // Each trick object finds its config entry: the serialized hashes match the ids' hashes.
            Assert.All(manager.TrickDefinitions, d => Assert.Equal(d.Id, d.TrickItem.TrickId));
            Assert.False(manager.IsTransitionValid(manager.startState, neckStall));
            Assert.True(manager.IsTransitionValid(manager.startState, basicKick));
            // With every other trick locked, the random strategy can only repeat BasicKick.
            Assert.All(RandomStateStrategy.Generate(300), p => Assert.Equal(basicKick.TrickHash, p.trickHash));
            // A trick that always switches sides: each trick in the sequence is on the other side of the one before.
            var sideSwitch = typeof(TrickDefinition).GetField("_sideSwitchChance", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            var chance = sideSwitch.GetValue(basicKick);
            sideSwitch.SetValue(basicKick, 1f);
            var sides = RandomStateStrategy.Generate(3).Select(p => p.side).ToList();
            sideSwitch.SetValue(basicKick, chance);
            Assert.Equal(new[] { TrickSide.Right, TrickSide.Left, TrickSide.Right }, sides);

            Resolve<TricksService>().UnlockTrick(neckStall.TrickHash);
            Assert.True(manager.IsTransitionValid(manager.startState, neckStall));
            basicKick.IsEnabled = false;
            Assert.False(manager.IsTransitionValid(manager.startState, basicKick));
        }

        // At level 3 (the console's level-ups unlock nothing) a round that ends with the points of level 4, or one short.
        [Theory]
        [InlineData(false, new string[0])]
        [InlineData(true, new[] { "BasicKnee", "BasicHead", "NeckStall", "DoubleKick", "KneeFoot" })]
        public void LevelUpUnlocksEveryLockedTrickUpToTheNextLevel(bool enoughExperience, string[] unlocked)
        {
            Boot();
            Do("LevelUpTo 3");
            EnterEndlessAndStartRound();
            Do("AddExperience " + (ExperienceManager.PointsForLevel(4) - ExperienceManager.Points - (enoughExperience ? 0 : 1)));
            // A miss at once: the round adds no experience of its own.
            Do("tap both");
            Do("wait 300");

            var tricks = Resolve<TricksService>();
            var nowUnlocked = GameConfig.Instance.trickConfig.Tricks.Where(t => !t.StartsUnlocked && tricks.IsTrickUnlocked(t.TrickHash, false));
            Assert.Equal(unlocked, nowUnlocked.Select(t => t.TrickId));
            Assert.Equal(enoughExperience ? 4 : 3, Meta.playerLevel.value);
        }

        // A rewarded ad is ready from the start; while one shows a second request fails at once; it ends watched with the
        // reward, the next one loads, and the ad's end and a Facebook connect each reach the TreasureData wrapper once.
        [Fact]
        public void RewardedAdEndsWatchedWithTheRewardAndItsEndAndAFacebookConnectReachTreasureData()
        {
            Boot();
            var ads = Resolve<AdFlowController>();
            var loaded = 0;
            ads.OnRewardedVideoLoaded.Add(() => loaded++);
            Assert.True(ads.IsRewardedAdReady());

            var rewards = new List<bool>();
            ads.RequestRewardedAd(AdPlacements.doubleSC, rewards.Add);
            ads.RequestRewardedAd(AdPlacements.doubleSC, rewards.Add);
            Assert.Equal(new[] { false }, rewards);
            Assert.Contains(Meta.GetEntities(MetaMatcher.AdStart), e => e.adStart.adType == AdProvider.AdType.Rewarded);
            Assert.All(Meta.GetEntities(MetaMatcher.AdReady).Where(e => e.adReady.adType == AdProvider.AdType.Rewarded), e => Assert.True(e.flagDestroy));
            Meta.CreateEntity().AddFacebookTD("{\"id\":\"7\"}", "{\"detail\":[]}");
            Do("wait 2");

            Assert.Equal(new[] { false, true }, rewards);
            Assert.True(ads.IsRewardedAdReady());
            Assert.Equal(1, loaded);
            Assert.True(ads.DidRecentlyWatchRewardedAd());
            var events = Meta.treasureDataWrapper.wrapper.PendingEvents;
            var end = Assert.Single(events, e => Equals(e[TreasureDataEventKeys.eventName], TreasureDataEventNames.adEnd));
            Assert.Equal(("Watched", AdPlacements.doubleSC), (end[TreasureDataEventKeys.status], end[TreasureDataEventKeys.category]));
            Assert.Single(events, e => Equals(e[TreasureDataEventKeys.eventName], TreasureDataEventNames.facebookConnected));
            Assert.Empty(Meta.GetEntities(MetaMatcher.FacebookTD));
        }
    }
}
