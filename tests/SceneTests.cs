using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using Zenject;
using static Tests.GameRun;
using Object = UnityEngine.Object;

namespace Tests
{
    // The scene's platform and presentation objects (host/SceneParts.cs) as a player meets them.
    [Collection("Engine")]
    public class SceneTests : IDisposable
    {
        public void Dispose()
        {
            if (GameHost.Server == null) GameHost.StartServer(GameServer.GameServerStandIn.FreePort());
            GameHost.ShutDown();
        }

        static DiContainer Container => Object.FindObjectOfType<SceneContext>().Container;
        static float Alpha(string name) => GameObject.Find(name).GetComponent<CanvasGroup>().alpha;
        static string Text(string button, string label) => GameObject.Find(button).transform.Find(label).GetComponent<TextMeshProUGUI>().text;

        // A returning player in the main menu, the day's reward claimed.
        static void EnterMenu()
        {
            Boot();
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            ToMainMenu();
            Assert.Equal("MainPanel", PanelManager.Current.CurrentPanel.name);
        }

        // The talking head hides the menu's tabs; the back key closes the open popup through its
        // back button, which also sends the talking head away, and the tabs come back.
        [Fact]
        public void TheBackKeyClosesThePopupAndTheTalkingHeadThatHidTheTabs()
        {
            EnterMenu();
            Do("click BallShopButton");
            Assert.Equal("BallShopPanel", PanelManager.Current.CurrentPanel.name);
            TalkingHeadManager.Show("collect_exp_onboarding_prompt", null, 0, false);
            Do("wait 60");
            Assert.Equal(0f, Alpha("Tabs"));

            Do("back");
            Do("wait 60");
            Assert.Equal("MainPanel", PanelManager.Current.CurrentPanel.name);
            Assert.Equal(1f, Alpha("Tabs"));
        }

        // A click on a button plays its sound through UISound.
        [Fact]
        public void AClickPlaysTheButtonsSoundThroughUISound()
        {
            EnterMenu();
            Do("click SettingsButton");
            Assert.Equal("Sounds/Click", UISound.Player.Audio.clip.name);
        }

        // A click handler that throws (the alert after a level-up's is a new trick that doesn't exist) is
        // logged as Unity logs it, and the game goes on.
        [Fact]
        public void AClickHandlersExceptionIsLoggedAndTheGameGoesOn()
        {
            EnterMenu();
            Do("LevelUpAlert");
            Do("AddTrick NoSuchTrick");
            Do("click CustomizeButton");
            Do("click CustomizationDoneButton");
            Do("wait 30");
            Do("click AlertContinueButton");
            Assert.Contains(Engine.Exceptions, e => e is NullReferenceException);
            Assert.StartsWith("game=MainMenu", Do("wait 10"));
        }

        // The settings panel's reset clears the saved progress: the next start is a new player's.
        [Fact]
        public void TheSettingsResetClearsTheSavedGame()
        {
            EnterMenu();
            var folder = Engine.PersistentDataPath;
            Do("LevelUpTo 3");
            Do("Save");
            Do("click SettingsButton");
            Do("click ResetGameButton");
            GameHost.Quit();
            Boot(folder);
            Assert.Equal((1, GameState.CharacterSelection), (Meta.playerLevel.value, Meta.gameState.current));
        }

        // With the server gone, the Social page's team view and the result's friends list hide and the result screen names the server error.
        [Fact]
        public void WithTheServerDownTheTeamViewHidesAndTheResultShowsTheServerError()
        {
            Boot();
            GameHost.StopServer();
            Manager<UserManager>.Instance.Login(ok => { });
            StepUntil(() => !Meta.currentNetworkStatus.status.ServerAvailable);
            EnterEndlessAndStartRound();
            Miss();
            StepUntil(() => GameObject.Find("EndlessResultPanel") != null, 1200);

            Assert.Null(GameObject.Find("TeamView"));
            Assert.Null(GameObject.Find("FacebookList"));
            var indicator = Object.FindObjectOfType<Zalvevex.GUI.NoInternetEndlessIndicator>();
            Assert.True(indicator.transform.Find("ServerErrorLabel").gameObject.activeSelf);
        }

        // A player whose start finds no server (never logged in) still reaches the main menu and plays a round.
        [Fact]
        public void WithoutTheServerAtTheStartTheMenuAndARoundStillWork()
        {
            var folder = Boot();
            GameHost.Quit();
            GameHost.StopServer();
            GameHost.Boot(new HostSettings { dataFolder = folder, remoteSettingsFile = GameHost.Settings.remoteSettingsFile });
            Assert.False(Manager<UserManager>.Instance.IsLoggedIn);
            EnterEndlessAndStartRound();
        }

        // The music plays its clip in a loop; the low-pass starts open, closes in a round and opens again in the menu.
        [Fact]
        public void TheMusicLoopsAndItsLowPassFollowsTheRound()
        {
            Boot();
            var music = Object.FindObjectOfType<Music>();
            var source = music.GetComponent<AudioSource>();
            var mixer = (UnityEngine.Audio.AudioMixer)typeof(Music).GetField("_audioMixer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(music);
            Func<float> lowPass = () => mixer.GetFloat("musicLowPass", out var v) ? v : float.NaN;
            Assert.True(source.clip != null && source.loop && source.isPlaying);
            Assert.Equal(22000f, lowPass());

            EnterEndlessAndStartRound();
            Do("wait 30");
            Assert.Equal(800f, lowPass());
            Container.Resolve<GameStateService>().RequestStateChange(GameState.MainMenu);
            Do("wait 60");
            Assert.Equal(22000f, lowPass());
        }

        // The kicker's animator states run their scripts: off centre before a round, he walks back (input off,
        // looking at the ground) and then looks at the ball again with input on.
        [Fact]
        public void TheKickerWalksBackToTheCentreAndLooksAtTheBallAgain()
        {
            Boot();
            Do("click PlayButton");
            var kicker = KickerController.Instance;
            Do("wait 30");
            Assert.Same(BallController.Instance.LookTarget, kicker.CurrentIKProvider.GetLookTarget());
            kicker.transform.localPosition = new Vector3(1.5f, 0, 0);
            StepUntil(() => kicker.IsMoving, 400);
            Do("wait 5");
            Assert.False(KickerinhoInput.IsActive);
            Assert.Same(LookTargets.Instance.ground, kicker.CurrentIKProvider.GetLookTarget());

            StepUntil(() => !kicker.IsMoving && KickerinhoInput.IsActive, 1200);
            Do("wait 5");
            Assert.True(kicker.transform.localPosition.magnitude < 0.5f);
            Assert.Same(BallController.Instance.LookTarget, kicker.CurrentIKProvider.GetLookTarget());
        }

        // Texts: the gem shop shows the store's prices from the settings file; quests and worlds read as text, not keys.
        [Fact]
        public void TheShopShowsStorePricesAndTheMenuShowsTextsNotKeys()
        {
            EnterMenu();
            Assert.Equal("0.99 USD", Text("GemPack100Button", "Price"));
            var quests = Object.FindObjectsOfType<QuestUIElement>().Select(q => q.Description.text).ToArray();
            var worlds = Object.FindObjectsOfType<LocationUIElement>().Select(l => l.GetComponentInChildren<TextMeshProUGUI>().text).ToArray();
            Assert.NotEmpty(quests);
            Assert.DoesNotContain(quests, t => t.StartsWith("quest_"));
            Assert.Contains("Park", worlds);
        }
    }
}
