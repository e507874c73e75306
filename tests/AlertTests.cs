/*
 * Checks that the alert chain, fed by a finished endless round or by a pack added through a
 * command, opens and then drains the host's alert panel. Each test boots the game and scripts
 * input through Do commands. It then reads the Meta context and the alert singletons. Dispose
 * shuts the host down so that the next test boots fresh.
 */
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;
using Zenject;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    // The game's alert chain through the host's alert prefabs (level-up, awards).
    [Collection("Engine")]
    public class AlertTests : System.IDisposable
    {
        public void Dispose()
        {
            // The engine and the game's singletons are static, so each test must end with this
            // shutdown.
            GameHost.ShutDown();
        }

        [Fact]
        public void TheLevelUpPopupRaisesTheLevelAndTheTrickAlertsCloseTheRoundChain()
        {
            Boot();
            Do("LevelUpTo 7");
            // Enough experience to pass level 7, so the round's end raises the level-up popup that
            // test asserts level 8 from.
            Do("AddExperience 100000");
            EnterEndlessAndStartRound();
            Do("tap both");
            Do("wait 400");

            Assert.Equal(8, Meta.playerLevel.value);
            var trick = GameConfig.Instance.trickConfig.GetTrick("KneeHead");
            Assert.True(Object.FindObjectOfType<SceneContext>().Container.Resolve<TricksService>().IsTrickUnlocked(trick.TrickHash, true));
            Assert.True(Meta.roundFinishedEventQueue.queue.IsEmpty);
            Assert.False(AlertsPanel.Instance.gameObject.activeSelf);
        }

        [Fact]
        public void AnAwardPackShownOnTheMainMenuAddsItsCoinsAndDoubleDoublesThem()
        {
            Boot();
            EnterEndlessAndStartRound();
            Do("tap both");
            Do("wait 200");
            // Seeds the pack's roll onto a coins award: the first 60 of its 100 weights.
            var seed = 0;
            // Each pass reseeds and tries one draw, so a seed of 0 drawing 75 moves on to seed 1.
            for (Random.InitState(seed); Random.Range(0, 100) >= 60; Random.InitState(++seed))
            {
            }
            // The check above used up the draw, so the winning seed is set again for the pack's
            // roll.
            Random.InitState(seed);
            Do("AddAwardsPack");
            var coins = CurrencyManager.Coins;
            Do("click MenuButton");
            Do("wait 60");
            Assert.Equal(GameState.MainMenu, Meta.gameState.current);

            Do("click AlertOpenPackButton");
            var award = CurrencyManager.Coins - coins;
            Assert.True(award == 100 || award == 250, "award " + award);
            Do("click AlertDoubleButton");
            Do("wait 60");
            // Doubling pays the award once more, so a 100 award ends at coins plus 200.
            Assert.Equal(coins + 2 * award, CurrencyManager.Coins);
            Do("click AlertContinueButton");
            Do("wait 10");
            Assert.True(ShrekinhioAlertManager.Instance.IsEmpty);
            Assert.False(AlertsPanel.Instance.gameObject.activeSelf);
        }
    }
}
