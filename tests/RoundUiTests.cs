/*
 * End-to-end xunit tests that boot the game, drive it with GameRun's static helpers and text
 * commands passed to Do, and then compare manager state with what the scene's UI components show.
 * That state covers score, gems, coins, consumables, and round and revive state. Each test starts
 * with its own Boot, and Dispose runs after every test to shut the host down and then stop the
 * server. Because the class is in the "Engine" collection, xunit never runs it in parallel with
 * other classes of that collection.
 */
using System.Linq;
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Endless.UI.ResultScreen.PlayerScore;
using Zalvevex.GUI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    // The round's interface as a player meets it: HUD, powerups, revive and the result screen.
    [Collection("Engine")]
    public class RoundUiTests : System.IDisposable
    {
        // The server goes too: these runs set the local user's server highscore, which later boots would log in with.
        public void Dispose()
        {
            GameHost.ShutDown();
            GameHost.StopServer();
        }

        /// <summary>
        /// Plays count tricks one after another, so a count of zero or less plays none.
        /// </summary>
        static void PlayTricks(int count)
        {
            for (int i = 0; i < count; i++)
            {
                PlayTrick();
            }
        }

        [Fact]
        public void TheHudShowsTheScoreAfterEachTrickAndFlashesPerfect()
        {
            Boot();
            EnterEndlessAndStartRound();
            // The score is read from a TextMeshProUGUI, but the perfect flash comes from a legacy
            // UI Text in the label's children.
            var score = Object.FindObjectOfType<ScoreLabel>().GetComponent<TMPro.TextMeshProUGUI>();
            var perfect = Object.FindObjectOfType<PerfectLabel>().GetComponentInChildren<UnityEngine.UI.Text>();

            PlayTrick();
            // Lets the game step before the label text is compared with the score.
            Do("wait 10");
            Assert.Equal(RoundManager.Score.Value.ToString(), score.text);
            // An alpha above zero means the perfect flash is visible after the trick.
            Assert.True(perfect.color.a > 0);
            // After a trick played with -4, the score must still be positive and the label must
            // still match it.
            PlayTrick(-4);

            Assert.True(RoundManager.Score.Value > 0);
            Assert.Equal(RoundManager.Score.Value.ToString(), score.text);
            Assert.IsType<GamePlayPanel>(PanelManager.Current.CurrentPanel);
        }

        // The frenzy badge fades in with the frenzy, and its level-up sound plays (a second of silence here).
        [Fact]
        public void AFrenzyShowsItsBadgeAndPlaysItsSound()
        {
            Boot();
            var sound = Object.FindObjectOfType<FrenzySound>().GetComponent<AudioSource>();
            // 44100 samples at 44100 Hz on one channel make a one-second clip, so isPlaying stays
            // true for that second after the sound starts.
            sound.clip = AudioClip.Create("Sounds/FrenzyUp", 44100, 1, 44100, false);
            EnterEndlessAndStartRound();
            // The loop stops as soon as the frenzy begins, with at most 12 tricks; if no frenzy
            // comes, the badge alpha assert fails.
            for (int i = 0; i < 12 && !FocusManager.IsFrenzy; i++)
            {
                PlayTrick();
            }
            Do("wait 20");

            // The tuple puts both checks in one assert, so a failure reports both values.
            Assert.Equal((1f, true), (Object.FindObjectOfType<FocusGUI>().frenzyGroup.alpha, sound.isPlaying));
        }

        [Fact]
        public void AnOwnedLifeSpentBeforeTheRunAbsorbsAMissAndNoneOwnedOffersToBuyOne()
        {
            // The game restarts after a cloud save sync; the first scene's life indicator must not play the
            // life-lost sound too.
            Boot();
            ToMainMenu();
            Do("click PlayButton");
            // The context is captured before the sync so that WaitForRestart can tell the
            // restarted game's context from this one.
            var before = Contexts.sharedInstance;
            Do("SimulateCloudSaveSyncCompleted");
            WaitForRestart(before);
            ToMainMenu();
            Do("click PlayButton");
            Do("wait 60");
            Assert.Null(Object.FindObjectOfType<ModalWindow>());
            // With no life owned, the click leaves the level at 0 and opens the buy offer's modal.
            Do("click PowerupLifeButton");
            Assert.Equal(0, ConsumableManager.GetItemById("life").Level);
            Assert.NotNull(Object.FindObjectOfType<ModalWindow>());
            Do("click CloseButton");

            Do("BuyItem life");
            // This time the click moves the bought life into the run: the count drops to 0 and the
            // level becomes 1.
            Do("click PowerupLifeButton");
            Assert.Equal(0, ConsumableManager.ItemCount("life"));
            Assert.Equal(1, ConsumableManager.GetItemById("life").Level);
            Do("tap left");
            PlayTrick();
            Miss();
            Do("wait 30");

            // The miss was absorbed, because the round keeps running and the life's level is back
            // to 0.
            Assert.Equal(RoundState.Running, Round);
            Assert.Equal(0, ConsumableManager.GetItemById("life").Level);
            // Exactly one LifeLost one-shot is allowed, the one from this miss.
            Assert.Single(UISound.Player.Audio.OneShots, s => s.Key.name == "Sounds/LifeLost");
        }

        [Fact]
        public void ReviveWithGemsContinuesTheRunWithItsScoreAndTakesTheGems()
        {
            Boot();
            EnterEndlessAndStartRound();
            PlayTricks(11);
            var score = RoundManager.Score.Value;
            var gems = CurrencyManager.Gems;
            Miss();
            Do("wait 120");
            // A miss with revives left stops the round instead of finishing it.
            Assert.Equal(RoundState.Stopped, Round);

            Do("click ReviveGemsButton");
            Assert.Equal(gems - 10, CurrencyManager.Gems);
            Assert.Equal(ReviveState.Countdown, Meta.reviveState.current);
            Do("tap left");
            Assert.Equal(RoundState.Running, Round);
            Assert.Equal(score, RoundManager.Score.Value);
            Assert.IsType<GamePlayPanel>(PanelManager.Current.CurrentPanel);
            PlayTrick();
            Assert.True(RoundManager.Score.Value > score);

            // The second revive costs priceMultiplier times more; revivesPerRound (2) are all there are.
            Miss();
            Do("wait 120");
            Do("click ReviveGemsButton");
            // The second revive cost 20 after 10, so the multiplier is 2 and the total spent is
            // 30.
            Assert.Equal(gems - 10 - 20, CurrencyManager.Gems);
            Do("tap left");
            Assert.Equal(RoundState.Running, Round);
            Miss();
            Do("wait 240");
            // A third miss with both revives used finishes the round, and the gem balance stays at
            // its earlier value.
            Assert.Equal(RoundState.Finished, Round);
            Assert.Equal(gems - 30, CurrencyManager.Gems);
        }

        [Fact]
        public void ReviveByAdCanBeWatchedForBothRevivesOfARound()
        {
            Boot();
            EnterEndlessAndStartRound();
            PlayTricks(11);
            for (int revive = 0; revive < 2; revive++)
            {
                Miss();
                Do("wait 120");
                Assert.Equal(RoundState.Stopped, Round);
                var click = Do("click ReviveAdButton");
                // Do returns a text, and a "no " prefix means the click found nothing, so that
                // text becomes the failure message.
                Assert.False(click.StartsWith("no "), click);
                Do("wait 120");
                Assert.Equal(ReviveState.Countdown, Meta.reviveState.current);
                Do("tap left");
                Assert.Equal(RoundState.Running, Round);
                PlayTrick();
            }
        }

        [Fact]
        public void WithoutEnoughGemsTheReviveOfferLeadsToTheGemShopPopupAndNoRevive()
        {
            Boot();
            // Adding the difference sets the balance to exactly 5; for example, 37 gems gives
            // "AddGems -32".
            Do("AddGems " + (5 - CurrencyManager.Gems));
            EnterEndlessAndStartRound();
            PlayTricks(11);
            Miss();
            Do("wait 120");
            Assert.Null(Object.FindObjectOfType<ModalWindow>());

            Do("click ReviveGemsButton");

            // The balance of 5 is below the 10-gem price, so nothing is taken.
            Assert.Equal(5, CurrencyManager.Gems);
            Assert.Equal(ReviveState.ModalDisplayed, Meta.reviveState.current);
            Assert.NotNull(Object.FindObjectOfType<ModalWindow>());
        }

        [Fact]
        public void TheResultScreenShowsTheRunsCoinsAndTheDoubleCoinsAdPaysThemAgain()
        {
            Boot();
            EnterEndlessAndStartRound();
            PlayTricks(7);
            Miss();
            Do("wait 200");
            Assert.Equal(RoundState.Finished, Round);
            var frame = Object.FindObjectOfType<PlayerScoreFrame>();
            var gained = Meta.coinsGainedInRound.value;
            Assert.True(gained > 0);
            Assert.Equal("+" + gained, frame._coinsLabel.text);
            Assert.Equal(RoundManager.Score.Value.ToString(), frame._scoreLabel.text);
            Assert.Equal("+" + Meta.playerExperience.value.Value, frame._expLabel.text);
            Assert.IsType<EndlessResultPanel>(PanelManager.Current.CurrentPanel);

            var coins = CurrencyManager.Coins;
            // Clearing the sent events leaves only the ad's events to be checked.
            UnityEngine.Analytics.Experimental.AnalyticsEvent.Sent.Clear();
            Do("click DoubleCoinsButton");
            Do("wait 120");
            // The ad pays the round's coins a second time.
            Assert.Equal(coins + gained, CurrencyManager.Coins);
            // The ad's start and end reach analytics.
            Assert.Equal(new[] { "ad_start True", "ad_complete True" }, UnityEngine.Analytics.Experimental.AnalyticsEvent.Sent
                .Where(r => r.Name.StartsWith("ad_")).Select(r => r.Name + " " + r.Data["rewarded"]));
            // The label now shows twice the gain; for example, a gain of 15 shows "+30".
            Assert.Equal("+" + gained * 2, frame._coinsLabel.text);
            // The button is gone after one use, so Do reports that it found no button with that
            // name.
            Assert.StartsWith("no button named", Do("click DoubleCoinsButton"));

            Do("click ReplayButton");
            // Replay resets the round to Idle on the gameplay panel.
            Assert.Equal(RoundState.Idle, Round);
            Assert.IsType<GamePlayPanel>(PanelManager.Current.CurrentPanel);
        }
    }
}
