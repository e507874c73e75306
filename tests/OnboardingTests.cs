/*
 * Drives the onboarding flow end to end through the host. Each test boots a game, types command
 * lines with Do, and checks the meta state, the saved start state and the talking head's text. The
 * tutorial test enters from the start button. The later stages start from BootAt, which saves a
 * chosen onboarding stage with the main menu as start and boots again from that folder. Shared
 * helpers read the bubble text, dismiss messages and make a deliberately early tap, and Dispose
 * shuts the host down after every test so each one boots afresh.
 */
using System.Linq;
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    // Onboarding and platform features as a new user meets them, through the host's boot and typed lines.
    [Collection("Engine")]
    public class OnboardingTests : System.IDisposable
    {
        /// <summary>
        /// Runs after each test; tests in the shared Engine collection run one at a time, and each
        /// boots its own host.
        /// </summary>
        public void Dispose()
        {
            GameHost.ShutDown();
        }

        /// <summary>
        /// Text of the first talking head's TextMeshPro child, or null when no talking head exists,
        /// so an absent bubble fails an equality check instead of throwing.
        /// </summary>
        static string Bubble()
        {
            return Object.FindObjectsOfType<TalkingHeadDisplay>().Select(d => d.GetComponentInChildren<TMPro.TextMeshProUGUI>().text).FirstOrDefault();
        }

        // Reads each message of the talking head for a moment and taps its bubble, until none follows.
        static void CloseMessages()
        {
            // quiet counts consecutive 30-frame waits that began with no message shown. The loop
            // returns after five of them (150 frames of silence) or gives up after 60 waits, 1800
            // frames in all. A tap does not end the loop: the next pass sees whether another
            // message took its place.
            for (int i = 0, quiet = 0; i < 60 && quiet < 5; i++)
            {
                quiet = TalkingHeadManager.IsDisplayed ? 0 : quiet + 1;
                Do("wait 30");
                if (TalkingHeadManager.IsDisplayed)
                {
                    Do("click TalkingHeadButton");
                }
            }
        }

        // Taps the current trick's side half a second early.
        static void Miss()
        {
            // The side is read before waiting, from the trick now running; a side other than Left
            // or Right is tapped with both.
            var side = TrickManager.CurrentState.Parameters.side;
            // With 90 frames to the perfect moment, this waits 60, so the tap lands thirty frames
            // before it.
            Do("wait " + (FramesToPerfect() - 30));
            Do("tap " + (side == TrickSide.Left ? "left" : side == TrickSide.Right ? "right" : "both"));
            // Leaves 120 frames for the failed tap to take effect before the caller checks.
            Do("wait 120");
        }

        static void EnterTutorial()
        {
            Boot();
            Do("wait 2");
            Do("click StartTutorialButton");
            // The offer shown on the way in is closed first.
            Do("click CloseButton");
        }

        [Fact]
        public void TheGameplayTutorialTeachesEachStepRestartsOnAMissAndEndsInTheMainMenu()
        {
            EnterTutorial();
            Assert.Equal(GameState.GamePlayTutorial, Meta.gameState.current);
            Assert.Equal(OnboardingState.GamePlay, Meta.onboardingState.value);
            Assert.Equal("kick", Meta.gameplayTutorialStep.stepId);
            Assert.Equal(LocalizationManager.GetLocalizedText("tutorial_kick_intro"), Bubble());
            CloseMessages();

            // After the intro the round waits in Idle; the first left tap starts it.
            Assert.Equal(RoundState.Idle, Round);
            Do("tap left");
            Assert.Equal(RoundState.Running, Round);
            PlayTrick();
            // Missing after a single trick yields the tap-later feedback, because the tap came
            // early, and puts the round back to Idle on the same step: the step restarts instead
            // of advancing.
            Miss();
            Assert.Equal(LocalizationManager.GetLocalizedText("FailFeedback_tap_later"), Bubble());
            CloseMessages();
            Assert.Equal(RoundState.Idle, Round);
            Assert.Equal("kick", Meta.gameplayTutorialStep.stepId);

            // Every configured step is walked in order, starting again at kick; in each, three
            // tricks are made and then a miss, after which the next step must be current.
            var steps = GameConfig.Instance.onboardingConfig.gameplaySteps;
            foreach (var step in steps)
            {
                Assert.Equal(step.stepId, Meta.gameplayTutorialStep.stepId);
                // While steps remain, the saved start state stays the tutorial, so a restart would
                // come back into it; the read falls back to 1 when the key is unset.
                Assert.Equal(GameState.GamePlayTutorial, (GameState)PersistentStorage.GetInt("tbs.startingGameState", 1));
                // GameHost.Describe() is the failure message, giving the host's state when the
                // round is not where expected.
                Assert.True(Round == RoundState.Idle, GameHost.Describe());
                Do("tap left");
                Assert.True(Round == RoundState.Running, GameHost.Describe());
                var played = new System.Collections.Generic.List<string>();
                for (int i = 0; i < 3; i++)
                {
                    played.Add(TrickManager.CurrentState.Definition.Id);
                    PlayTrick();
                }
                // All three tricks must be the step's configured trick, compared by its TrickId
                // against each played definition's Id.
                Assert.All(played, id => Assert.Equal(GameConfig.Instance.trickConfig.GetTrick(step.trickId).TrickId, id));
                Miss();
                CloseMessages();
            }

            // After the last step the game is in the main menu at the CollectExp stage, and the
            // saved start state now points at the menu.
            Assert.Equal(GameState.MainMenu, Meta.gameState.current);
            Assert.Equal(OnboardingState.CollectExp, Meta.onboardingState.value);
            Assert.Equal(GameState.MainMenu, (GameState)PersistentStorage.GetInt("tbs.startingGameState", 1));
            Assert.False(Meta.hasGameplayTutorialStep);
            // The tutorial's last event (the return to the menu) ran to its end.
            Assert.True(Meta.gameplayTutorialEventChain.queue.IsEmpty);
            Assert.Empty(Engine.Exceptions);
        }
    
        // A returning user: the tutorial is behind them, the save holds the onboarding stage and the main menu as start.
        static string BootAt(OnboardingState state)
        {
            var folder = Boot();
            Meta.ReplaceOnboardingState(state);
            // The start state is set through the GameStateService resolved from the scene's
            // Zenject container, then saved a frame later with the onboarding stage; the second
            // boot from the same folder reads both back.
            Object.FindObjectOfType<Zenject.SceneContext>().Container.Resolve<GameStateService>().SetStartState(GameState.MainMenu);
            Do("wait 1");
            Do("Save");
            GameHost.Quit();
            Boot(folder);
            Do("wait 2");
            // The folder is returned so a caller can boot it again.
            return folder;
        }

        static float Pointer(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStep step)
        {
            // The pointer object is found by the name PowerupPointer followed by the step's enum
            // name; its CanvasGroup alpha shows whether it is visible.
            return GameObject.Find("PowerupPointer" + step).GetComponent<CanvasGroup>().alpha;
        }

        // The prompt and hand pointer, a level-up moves on; the next run showcases the new (stall) trick;
        // completing it ends the stall-trick stage; each message sits on the current panel.
        [Fact]
        public void AfterTheTutorialALevelUpLeadsToTheNewTrickShowcaseAndThePowerupStage()
        {
            BootAt(OnboardingState.CollectExp);
            Assert.Equal(GameState.MainMenu, Meta.gameState.current);
            Assert.Equal(LocalizationManager.GetLocalizedText("collect_exp_onboarding_prompt"), Bubble());
            Assert.Contains(LocalizationManager.GetLocalizedText("collect_exp_onboarding_prompt"), Do("screen"));
            var bubble = Object.FindObjectOfType<TalkingHeadDisplay>();
            // The bubble must sit under the panel manager that is current.
            Assert.Same(Zalvevex.Common.GUI.PanelManager.Current, bubble.GetComponentInParent<Zalvevex.Common.GUI.PanelManager>());
            Do("wait 30");
            // After 30 frames the collect-exp hand pointer is faded in; leaving to the main menu
            // and closing the messages fades it out.
            var hand = Object.FindObjectOfType<Zalvevex.Onboarding.CollectExp.CollectExpTutorialHandPointerView>().GetComponent<CanvasGroup>();
            Assert.True(hand.alpha > 0.9f);
            ToMainMenu();
            CloseMessages();
            Assert.True(hand.alpha < 0.1f);

            // The experience is enough for a level-up, applied when the round ends: level 2 and
            // the stall-trick stage.
            Do("AddExperience 100000");
            EnterEndlessAndStartRound();
            Miss();
            Do("wait 300");
            Assert.Equal(2, Meta.playerLevel.value);
            Assert.Equal(OnboardingState.StallTrickTutorial, Meta.onboardingState.value);
            CloseMessages();

            // Replay starts the next run, which showcases the trick of level 2.
            Do("click ReplayButton");
            Do("wait 60");
            var neckStall = GameConfig.Instance.trickConfig.GetTrickForLevel(2);
            Assert.Equal(neckStall.TrickHash, Meta.newTrickTutorial.trickId);
            Assert.Equal(string.Format(LocalizationManager.GetLocalizedText("new_trick_tutorial_start_message"), neckStall.LocalizedName), Bubble());
            CloseMessages();
            Do("tap left");
            var played = new System.Collections.Generic.List<string>();
            // Registered after the first tap, so only the showcase's tricks are recorded.
            RoundManager.TrickMade.Add(m => played.Add(m.state.Definition.Id));
            for (int i = 0; i < 3; i++)
            {
                PlayTrick();
            }
            Do("wait 10");
            // The showcase plays the script's tricks from the first one.
            Assert.Equal(new[] { neckStall.TrickId, neckStall.TrickId, neckStall.TrickId }, played);
            Miss();
            Do("wait 200");
            Assert.Equal(LocalizationManager.GetLocalizedText("new_trick_tutorial_completed_message"), Bubble());
            // Completing the showcase removes the new-trick component, advances onboarding to
            // Powerup and gives the trick manager back its default strategy.
            Assert.False(Meta.hasNewTrickTutorial);
            Assert.Equal(OnboardingState.Powerup, Meta.onboardingState.value);
            Assert.Same(TrickManager.DefaultStateStrategy, TrickManager.Instance.Strategy);
        }

        // Free cash, the pointer at the life button, buying in its popup, using it, a run, then done.
        [Fact]
        public void ThePowerupTutorialGivesCashPointsAtTheBuyAndUseAndEndsAfterARun()
        {
            BootAt(OnboardingState.Powerup);
            ToMainMenu();
            var coins = CurrencyManager.Coins;
            Do("click PlayButton");
            Assert.Equal(LocalizationManager.GetLocalizedText("powerup_tutorial_initial"), Bubble());
            CloseMessages();
            // The given cash is read from the PowerupTutorialService, so the check holds whatever
            // amount is configured: coins after the first message equal those before plus it.
            var cash = Object.FindObjectOfType<Zenject.SceneContext>().Container.Resolve<Zalvevex.Onboarding.PowerupTutorialService>().GetTutorialCashAmount();
            Assert.Equal(coins + cash, CurrencyManager.Coins);
            Assert.Equal(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStep.PowerupClickPointer, Meta.powerupTutorialStep.step);
            Assert.Equal(1f, Pointer(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStep.PowerupClickPointer));

            Do("click PowerupLifeButton");
            Do("wait 30");
            // Opening the life button's popup moves the pointer from the button to the buy button.
            Assert.Equal(1f, Pointer(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStep.PowerupBuyPointer));
            Assert.Equal(0f, Pointer(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStep.PowerupClickPointer));
            // Buying in the popup leaves at least one life; the next pointer marks the button
            // again, for equipping.
            Do("click ModalButton(Clone)");
            Assert.True(ConsumableManager.ItemCount("life") > 0);
            CloseMessages();
            Assert.Equal(1f, Pointer(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStep.PowerupEquipPointer));
            Do("click PowerupLifeButton");
            // Equipping moves the tutorial to waiting for the round's end.
            Assert.Equal(Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStep.WaitForRoundEnd, Meta.powerupTutorialStep.step);

            Do("tap left");
            PlayTrick();
            // The run is missed twice with the life equipped before the round is waited out.
            Miss();
            Miss();
            Do("wait 200");
            Assert.Equal(LocalizationManager.GetLocalizedText("powerup_tutorial_finish"), Bubble());
            CloseMessages();
            Assert.Equal(OnboardingState.Done, Meta.onboardingState.value);
        }

        // The cash given for the tutorial is taken back when the player leaves before buying.
        [Fact]
        public void LeavingThePowerupTutorialBeforeBuyingTakesTheFreeCashBack()
        {
            BootAt(OnboardingState.Powerup);
            ToMainMenu();
            var coins = CurrencyManager.Coins;
            Do("click PlayButton");
            CloseMessages();
            // The tutorial cash arrived with the first message.
            Assert.True(CurrencyManager.Coins > coins);
            Do("tap left");
            Miss();
            Do("wait 200");
            // The round's own winnings are kept apart: after leaving, the balance is the starting
            // coins plus those, without the tutorial cash, and the stage stays Powerup.
            var gained = Meta.coinsGainedInRound.value;
            Do("click MenuButton");
            Do("wait 10");
            Assert.Equal(GameState.MainMenu, Meta.gameState.current);
            Assert.Equal(coins + gained, CurrencyManager.Coins);
            Assert.Equal(OnboardingState.Powerup, Meta.onboardingState.value);
        }
    }
}
