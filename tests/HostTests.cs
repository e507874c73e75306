/*
 * Plays the whole game through GameRun's boot and typed host lines, checking start-up, rounds,
 * scoring, rewards, achievements, saves and restarts against the game's real config. A test that
 * passes no folder boots with a new temporary save folder, and the device id taken from that
 * folder's name makes it a new user. Rounds are played by timing taps against each trick's perfect
 * moment with PlayTrick. A round is ended with Miss and enough waited frames for its results.
 * Dispose shuts the host down after each test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    // The start and a round of play, through the host's boot and typed lines.
    [Collection("Engine")]
    public class HostTests : System.IDisposable
    {
        /// <summary>
        /// xUnit calls this after each test, failing ones too, so no running host carries into the
        /// next test of the Engine collection.
        /// </summary>
        public void Dispose()
        {
            GameHost.ShutDown();
        }

        [Fact]
        public void BootReachesTheStartStateLoggedInWithTheFirstLocation()
        {
            Boot();

            // The BootStrapper object is gone once the boot has run to its end; GameRun.Booting
            // checks the same thing.
            Assert.Null(Object.FindObjectOfType<BootStrapper>());
            Assert.Equal(GameState.CharacterSelection, Meta.gameState.current);
            Assert.True(Manager<UserManager>.Instance.IsLoggedIn);
            Assert.Equal("Park", Meta.currentLocation.value.id);
            Assert.True(Meta.currentNetworkStatus.status.InternetConnectionAvailable);
        }

        [Fact]
        public void ARoundStartsScoresPerfectOverGoodAndEndsOnAMissWithCoinsExperienceAndHighscore()
        {
            Boot();
            var made = new List<RoundManager.TrickMadeData>();
            var focus = new List<float>();
            // Focus is read inside the callback, so each entry is the focus right after that trick
            // was scored.
            RoundManager.TrickMade.Add(m => { made.Add(m); focus.Add(FocusManager.Focus); });
            EnterEndlessAndStartRound();
            Assert.Equal(GameState.Endless, Meta.gameState.current);
            Assert.Equal(RoundState.Running, Round);

            PlayTrick();
            // An offset of -4 taps four frames early: if FramesToPerfect returns 20, PlayTrick
            // waits 20 - 1 - 4 = 15 frames and then taps, which this test expects to score Normal,
            // not Perfect.
            PlayTrick(-4);
            Assert.Equal(new[] { TrickScore.Perfect, TrickScore.Normal }, made.Select(m => m.score));
            Assert.Equal(1, RoundManager.PerfectCount.Value);
            Assert.True(focus[0] >= 1 && focus[1] <= focus[0]);
            var score = RoundManager.Score.Value;
            // The score equals the sum of the reported trick points, so nothing else adds to it
            // during these two tricks.
            Assert.Equal(made.Sum(m => m.points), score);

            var coins = CurrencyManager.Coins;
            Miss();
            Do("wait 200");

            Assert.Equal(RoundState.Finished, Round);
            Assert.True(CurrencyManager.Coins > coins);
            Assert.True(Meta.playerExperience.value.Value > 0);
            // For this new user the round's score becomes the high score.
            Assert.Equal(score, Manager<UserManager>.Instance.HighScore.Value);

            // Replay starts a new round from the results screen without going back to the menu,
            // and a tap begins it.
            Do("click ReplayButton");
            Do("wait 60");
            Do("tap left");
            Assert.Equal(RoundState.Running, Round);
        }

        [Fact]
        public void PerfectTricksFillFocusIntoAFrenzyThatDoublesPoints()
        {
            Boot();
            var made = new List<RoundManager.TrickMadeData>();
            RoundManager.TrickMade.Add(made.Add);
            EnterEndlessAndStartRound();
            // The loop stops as soon as frenzy begins; if twelve perfect tricks are not enough,
            // the assertion below fails.
            for (int i = 0; i < 12 && !FocusManager.IsFrenzy; i++)
            {
                PlayTrick();
            }
            Assert.True(FocusManager.IsFrenzy);
            var before = made.Count;
            PlayTrick();

            var last = made[made.Count - 1];
            Assert.Equal(before + 1, made.Count);
            // In frenzy a trick's points are its definition's points times the multiplier; for
            // example, 10 points become 20 with the multiplier of 2.
            Assert.Equal(last.state.Definition.Points * FocusManager.FrenzyMultiplier, last.points);
            Assert.Equal(2, FocusManager.FrenzyMultiplier);
        }

        // A tap inside the late window of a bounce that is not the trick's last counts for that bounce.
        [Fact]
        public void ALateTapAfterAnEarlierBounceOfATrickCountsForThatBounce()
        {
            Boot();
            // The trick is unlocked through the scene container's TricksService so the trick
            // picker can choose it for a new player.
            Object.FindObjectOfType<Zenject.SceneContext>().Container.Resolve<TricksService>().UnlockTrick(TrickManager.GetDefinition("DoubleKick").TrickHash);
            var made = new List<string>();
            RoundManager.TrickMade.Add(m => made.Add(m.state.Definition.Id));
            EnterEndlessAndStartRound();
            // Perfect tricks are played until DoubleKick comes up, the round ends, or 200 tries
            // run out; the message below lists the tricks made and the fail reason.
            for (int i = 0; i < 200 && TrickManager.CurrentState.Definition.Id != "DoubleKick" && Round == RoundState.Running; i++)
            {
                PlayTrick();
            }
            Assert.True(TrickManager.CurrentState is BounceTrickState && TrickManager.CurrentState.Definition.Id == "DoubleKick", string.Join(",", made) + " " + Round + " " + RoundManager.LastFailReason);

            // Two frames late on the first bounce, inside its late window; the next PlayTrick then
            // times the following bounce.
            PlayTrick(2);
            PlayTrick();
            Do("wait 10");

            Assert.True(Round == RoundState.Running, RoundManager.LastFailReason.ToString());
            Assert.Equal("DoubleKick", made.Last());
        }

        // Achievements go to the signed-in platform under their platform ids.
        [Fact]
        public void LevelAndFrenzyAchievementsAreReportedToTheSignedInPlatform()
        {
            // ReportedProgress is static, so it is cleared to drop reports from earlier tests.
            UnityEngine.SocialPlatforms.Local.ReportedProgress.Clear();
            Boot();
            Assert.True(Social.localUser.authenticated);
            Do("LevelUpTo 5");
            EnterEndlessAndStartRound();
            for (int i = 0; i < 12 && !FocusManager.IsFrenzy; i++)
            {
                PlayTrick();
            }
            Miss();
            Do("wait 200");

            Assert.Contains("android.level5", UnityEngine.SocialPlatforms.Local.ReportedProgress.Keys);
            Assert.Contains("android.frenzy2", UnityEngine.SocialPlatforms.Local.ReportedProgress.Keys);

            UnityEngine.SocialPlatforms.Local.ReportedProgress.Clear();
            // A second boot on the iPhone platform gets a new folder and a new user, whose level
            // report must use the ios id only.
            Boot(device: new HostSettings.Device { platform = RuntimePlatform.IPhonePlayer });
            Do("LevelUpTo 5");
            Do("wait 30");
            Assert.Contains("ios.level5", UnityEngine.SocialPlatforms.Local.ReportedProgress.Keys);
            Assert.DoesNotContain("android.level5", UnityEngine.SocialPlatforms.Local.ReportedProgress.Keys);
        }

        // Coins: tricks x scPerTrick + score x scPerScore; experience: tricks x expPerEndlessTrick +
        // perfects x expBonusPerPerfectTrick + a bonus every expLenghtBonusEveryTricks tricks.
        [Fact]
        public void CoinsAndExperienceOfARoundFollowTheirFormulas()
        {
            Boot();
            // This is the same GameConfig asset the game loads, so the formulas are checked
            // against the real values.
            var config = Resources.Load<GameConfig>("GameConfig");
            EnterEndlessAndStartRound();
            for (int i = 0; i < 6; i++)
            {
                // Alternating perfect and four-frames-early taps yields both perfects and
                // non-perfects, which the assertion below requires.
                PlayTrick(i % 2 == 0 ? 0 : -4);
            }
            var coins = CurrencyManager.Coins;
            Miss();
            Do("wait 200");
            var tricks = RoundManager.TrickStatesDone.Value;
            var perfects = RoundManager.PerfectCount.Value;
            var score = RoundManager.Score.Value;

            var sc = config.awardsConfig.endlessSc;
            var xp = config.experienceConfig;
            Assert.True(perfects > 0 && perfects < tricks);
            Assert.Equal(Mathf.RoundToInt(tricks * sc.scPerTrick + score * sc.scPerScore), CurrencyManager.Coins - coins);
            // The bonus term uses integer division: 7 tricks with a bonus every 5 give one bonus.
            // The comparison is against the player's whole experience, so the test relies on a new
            // player having none before this round.
            Assert.Equal(Mathf.RoundToInt(tricks * xp.expPerEndlessTrick + perfects * xp.expBonusPerPerfectTrick
                + tricks / xp.expLenghtBonusEveryTricks * xp.expLenghtBonusAmount), Meta.playerExperience.value.Value);
        }

        [Fact]
        public void ALevelUpUnlocksTricksAndStallTricksAreHeldAndReleased()
        {
            Boot();
            Do("LevelUpTo 7");
            Do("AddExperience 100000");
            EnterEndlessAndStartRound();
            // An immediate miss ends the round; its results bring the level to exactly 8.
            Do("tap both");
            Do("wait 300");
            Assert.Equal(8, Meta.playerLevel.value);
            Do("click ReplayButton");
            Do("wait 60");
            // The new-trick tutorial's message: closed by a tap on it, then the round starts.
            Assert.True(TalkingHeadManager.IsDisplayed);
            // The round cannot be started until this message is closed.
            Do("click TalkingHeadButton");
            Do("tap left");
            var stalls = 0;
            var seen = new List<string>();
            // The callback is added after the round has started, so only this round's tricks are
            // counted.
            RoundManager.TrickMade.Add(m => { stalls += m.state is StallTrickState ? 1 : 0; seen.Add(m.state.Definition.Id); });
            for (int i = 0; i < 200 && stalls == 0 && Round == RoundState.Running; i++)
            {
                PlayTrick();
            }
            Assert.True(Round == RoundState.Running, string.Join(",", seen) + " " + RoundManager.LastFailReason + " " + TrickManager.CurrentState.Definition.Id);
            Assert.True(stalls > 0, string.Join(",", seen));
            // The stall's balance sound.
            Assert.Contains(Manager<KickerSounds>.Instance.GetComponent<AudioSource>().OneShots, s => s.Key.name == "Sounds/NeckTrickFeet");
        }

        [Fact]
        public void AMissAfterEnoughTricksOffersARevive()
        {
            Boot();
            EnterEndlessAndStartRound();
            // Eleven perfect tricks come before the miss, the count this test relies on for a
            // revive to be offered.
            for (int i = 0; i < 11; i++)
            {
                PlayTrick();
            }
            Miss();
            // Only 30 frames are waited: the round is Stopped, waiting on the revive decision,
            // rather than Finished.
            Do("wait 30");

            Assert.Equal(RoundState.Stopped, Round);
            Assert.True(Meta.hasReviveState);
        }

        [Fact]
        public void SavedProgressSurvivesQuitAndAFreshBoot()
        {
            var folder = Boot();
            Do("AddCoins 100");
            Do("LevelUpTo 3");
            EnterEndlessAndStartRound();
            PlayTrick();
            Miss();
            Do("wait 200");
            var coins = CurrencyManager.Coins;
            var highscore = Manager<UserManager>.Instance.HighScore.Value;
            // Save, then Quit, writes the progress. Boot(folder) reuses the folder, and with it
            // the device id derived from the folder's name, so the same user comes back.
            Do("Save");
            GameHost.Quit();

            Boot(folder);

            Assert.Equal(coins, CurrencyManager.Coins);
            Assert.Equal(3, Meta.playerLevel.value);
            Assert.Equal(highscore, Manager<UserManager>.Instance.HighScore.Value);
        }

        [Fact]
        public void ARestartReloadsMainSceneWithNewContexts()
        {
            Boot();
            var before = Contexts.sharedInstance;
            ToMainMenu();
            Do("click PlayButton");
            // The simulated cloud-save sync completing is what this test expects to restart the
            // game.
            Do("SimulateCloudSaveSyncCompleted");
            // Steps for at most 300 frames, until new contexts exist, the boot has finished and a
            // game state is set.
            for (int i = 0; i < 300 && (Contexts.sharedInstance == before || Object.FindObjectOfType<BootStrapper>() != null || !Meta.hasGameState); i++)
            {
                Engine.Step();
            }
            Do("wait 10");

            Assert.NotSame(before, Contexts.sharedInstance);
            Assert.Null(Object.FindObjectOfType<BootStrapper>());
            // Exactly one GameController remains after the reload, so the restart leaves no second
            // controller next to the new one.
            Assert.Single(Object.FindObjectsOfType<GameController>());
            Assert.Equal(GameState.CharacterSelection, Meta.gameState.current);
        }
    }
}
