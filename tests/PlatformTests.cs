using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;
using Xunit;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zenject;
using static Tests.GameRun;
using Object = UnityEngine.Object;

namespace Tests
{
    // The platform features as a player meets them, through the host's boot and typed lines;
    // objects the host's scene lacks (named in each test) are made here as the scene would hold them.
    [Collection("Engine")]
    public class PlatformTests : IDisposable
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
        readonly string _pingAddress = Resources.Load<GameConfig>("GameConfig").networkConfig.pingAddress;

        public PlatformTests() => NativePopup.Shown.Clear();

        public void Dispose()
        {
            if (GameConfig.Instance != null) GameConfig.Instance.networkConfig.pingAddress = _pingAddress;
            (Engine.Version, Engine.Platform, Engine.ScreenWidth, Engine.ScreenHeight) = ("1.0.0", RuntimePlatform.Android, 1080, 1920);
            if (GameHost.Server == null) GameHost.StartServer(GameServer.GameServerStandIn.FreePort());
            GameHost.ShutDown();
            typeof(CloudSaveManager).GetField("_cloud", Private).SetValue(null, null);
        }

        static DiContainer Container => Object.FindObjectOfType<SceneContext>().Container;
        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"))).FullName;

        // AR stays off on a device the code does not support; a reposition request still reaches
        // its listeners (the ball goes back to where the current trick wants it).
        [Fact]
        public void ARStaysOffAndARepositionRequestReachesItsListeners()
        {
            Boot();
            var ar = Container.Resolve<Zalvevex.AR.ARService>();
            var ball = BallController.Instance.transform;
            ball.localPosition = new Vector3(5, 5, 5);

            ar.RepositionRequest(Vector3.zero);
            Do("wait 1");

            Assert.False(ar.IsARCompatible() || ar.IsAR);
            Assert.Equal(TrickManager.CurrentState.DesiredBallPosition, ball.localPosition);
            Assert.False(Meta.GetGroup(MetaMatcher.RequestARReposition).GetEntities().Any(e => !e.flagDestroy));
        }

        // A round end with a level-up, its arEnabled column showing AR off.
        [Fact]
        public void ARoundEndIsLoggedWithItsValuesAndUploadedOnPause()
        {
            Boot();
            Do("AddExperience 100000");
            AnalyticsEvent.Sent.Clear();
            var coins = CurrencyManager.Coins;
            EnterEndlessAndStartRound();
            PlayTrick();
            PlayTrick();
            Miss();
            Do("wait 200");
            var wrapper = Meta.treasureDataWrapper.wrapper;
            var round = wrapper.PendingEvents.Single(e => (string)e["eventName"] == "roundEnd");
            // tricksCount: the round's trick history, the tricks made and the missed one.
            Assert.Equal((RoundManager.Score.Value, RoundManager.TrickStatesDone.Value + 1, CurrencyManager.Coins - coins), (round["score"], round["tricksCount"], round["rewardSc"]));
            Assert.Equal(("endless", "Park", false), (round["gameType"], round["worldId"], round["arEnabled"]));
            Assert.Contains(Manager<AnalyticsManager>.Instance.Events, e => e.name == SpecificEvents.CURRENCY_GAIN && Equals(e.parameters["Coins"], CurrencyManager.Coins - coins));
            Assert.Contains(AnalyticsEvent.Sent, r => r.Name == "level_up");
            Do("pause");
            Do("wait 2");
            Assert.Empty(wrapper.PendingEvents);
            Assert.Contains(round, wrapper.UploadedEvents);
        }

        // A returning player whose best is above the server's (a new server) sends it up at login, and his rows report it.
        [Fact]
        public void ARoundEndReportsTheBestScoreSentAtLogin()
        {
            var folder = Boot();
            EnterEndlessAndStartRound();
            PlayTrick();
            PlayTrick();
            Miss();
            Do("wait 200");
            var best = Manager<UserManager>.Instance.HighScore.Value;
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            GameHost.Quit();
            GameHost.StopServer();

            Boot(folder);
            EnterEndlessAndStartRound();
            Miss();
            Do("wait 200");
            var round = Meta.treasureDataWrapper.wrapper.PendingEvents.Last(e => (string)e["eventName"] == "roundEnd");
            Assert.Equal((object)best, round["bestScore"]);
        }

        // The settings' "sync this device" button (signed in to Play Games at boot), tapped: choice, then Ok.
        // The settings panel opens from the main menu's Play page, so the button refreshes after the sign-in.
        static Button SyncThisDevice(string choice)
        {
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            ToMainMenu();
            Assert.StartsWith("game=MainMenu", Do("click SettingsButton"));
            Assert.StartsWith("game=MainMenu", Do("click SyncDeviceButton"));
            ModalClick(choice);
            ModalClick("Ok");
            return GameObject.Find("SyncDeviceButton").GetComponent<Button>();
        }

        // Taps the button of the top modal window whose label is the text of key.
        static void ModalClick(string key)
        {
            Assert.StartsWith("game=", Do("click " + LocalizationManager.GetLocalizedText(key)));
        }

        // Device A syncs its progress to its saved game, and later play reaches it when the game is paused;
        // device B, a new install on the same account, takes the cloud copy: Facebook logs out, the game restarts with it.
        // Started again, each is still past the tutorial.
        [Fact]
        public void SyncingADeviceUploadsItsSaveAndASecondDeviceTakingTheCloudCopyRestartsWithIt()
        {
            var a = Boot();
            Do("AddCoins 500");
            Do("LevelUpTo 3");
            var sync = SyncThisDevice("CloudSync_btn_local");
            Assert.True(CloudSaveManager.IsDeviceSynced);
            Assert.False(sync.interactable);
            Do("AddCoins 7");
            var coins = CurrencyManager.Coins;
            Do("pause");

            // Device B: a data folder holding only the account's saved game as the pause left it, and a new process.
            var b = Directory.CreateDirectory(Path.Combine(NewFolder(), "SavedGames")).Parent.FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(a, "SavedGames"))) File.Copy(file, Path.Combine(b, "SavedGames", Path.GetFileName(file)));
            GameHost.Quit();
            typeof(CloudSaveManager).GetField("_cloud", Private).SetValue(null, null);
            Boot(b);
            Assert.NotEqual(coins, CurrencyManager.Coins);
            Assert.False(CloudSaveManager.IsDeviceSynced);
            Do("FbLogin");
            Assert.True(Facebook.Unity.FB.IsLoggedIn);
            var before = Contexts.sharedInstance;
            SyncThisDevice("CloudSync_btn_cloud");
            WaitForRestart(before);

            Assert.True(CloudSaveManager.IsDeviceSynced);
            Assert.False(Facebook.Unity.FB.IsLoggedIn);
            Assert.Equal((coins, 3), (CurrencyManager.Coins, Meta.playerLevel.value));

            // Both synced devices start again past the tutorial: no migration resets the onboarding.
            foreach (var folder in new[] { b, a })
            {
                GameHost.Quit();
                Boot(folder);
                Assert.Equal(OnboardingState.Done, Meta.onboardingState.value);
            }
        }

        // The merge rules of cloud and local values: numbers rise to the larger (MaxMerger), else the
        // copy of the higher version wins (DefaultMerger; text always) and a tie keeps the local one.
        [Theory]
        [InlineData(true, 5, 9, 2, 1, 9, "local")]
        [InlineData(false, 5, 9, 2, 1, 5, "local")]
        [InlineData(false, 5, 9, 1, 2, 9, "remote")]
        [InlineData(false, 5, 9, 1, 1, 5, "local")]
        public void CloudAndLocalValuesMergeByMaximumOrVersion(bool max, int local, int remote, int localVersion, int remoteVersion, int merged, string text)
        {
            IMerger merger = max ? new MaxMerger() : new DefaultMerger();
            Assert.Equal(merged, merger.MergeInt(local, remote, localVersion, remoteVersion));
            Assert.Equal(merged, merger.MergeFloat(local, remote, localVersion, remoteVersion));
            Assert.Equal(text, merger.MergeString("local", "remote", localVersion, remoteVersion));
        }

        // A new player's first start is a first session; the save it made marks the next start as none.
        [Fact]
        public void OnlyTheFirstStartIsAFirstSession()
        {
            var folder = Boot();
            Assert.True(Meta.isFirstSession);
            Do("Save");
            GameHost.Quit();
            Boot(folder);
            Assert.False(Meta.isFirstSession);
        }

        // A save older than the migrations' version 1.3.28 (its tricks by item key, level 3 with no
        // experience) is upgraded at boot; a save of that version is left as it is. Both get this version.
        [Theory]
        [InlineData(10327, true)]
        [InlineData(10328, false)]
        public void AnOldSaveIsMigratedAtBootAndTheSaveVersionWritten(int saveVersion, bool migrated)
        {
            GameHost.ShutDown();
            var folder = NewFolder();
            Engine.PersistentDataPath = folder;
            PersistentStorage.Load(false);
            foreach (var (key, value) in new[] { ("tbs.isPayingUser", 0), ("tbs.experience.level", 3), ("tbs.item.KneeHead.Base", 1),
                ("tbs.item.BasicHead.Base", 1), ("tbs.saveVersion.local", saveVersion) }) PersistentStorage.SetInt(key, value);
            PersistentStorage.Save(false);
            Engine.Version = "1.4.0";

            Boot(folder);

            var tricks = Container.Resolve<TricksService>();
            var config = GameConfig.Instance.trickConfig;
            Assert.Equal(3, Meta.playerLevel.value);
            Assert.Equal(migrated ? ExperienceManager.PointsForLevel(3) + 1 : 0, Meta.playerExperience.value.Value);
            Assert.Equal(migrated, tricks.IsTrickUnlocked(config.TrickIdToHash("KneeHead"), true));
            Assert.Equal(migrated, tricks.IsTrickUnlocked(config.TrickIdToHash("DoubleKick"), true));
            Assert.Equal(migrated ? GameState.MainMenu : GameState.CharacterSelection, Meta.gameState.current);
            Assert.Equal(10400, PersistentStorage.GetInt("tbs.saveVersion.local"));
        }

        // Remote settings (copied into the config) naming a last supported version above this one
        // stop the boot with the update popup; its button opens the store page and quits. Settings with
        // no version at all leave this version supported: the boot goes through with no popup.
        [Fact]
        public void AnOutdatedVersionStopsTheBootAndItsPopupOpensTheStoreAndQuits()
        {
            var folder = NewFolder();
            var file = Path.Combine(folder, "remote-settings.json");
            var settings = new HostSettings { dataFolder = folder, remoteSettingsFile = file, maxBootFrames = 600, device = new HostSettings.Device { deviceId = Path.GetFileName(folder) } };
            File.WriteAllText(file, "{ \"reviveTrickTreshold\": 3 }");
            GameHost.Boot(settings);
            Assert.False(Booting);
            Assert.Empty(NativePopup.Shown);

            File.WriteAllText(file, "{ \"checkVersion.lastSupportedVersion.android\": \"9.2.0\", \"reviveTrickTreshold\": 3 }");
            GameHost.Boot(settings);

            Assert.True(Booting);
            Assert.Equal(3, GameConfig.Instance.reviveConfig.trickTreshold);
            Assert.Equal(LocalizationManager.GetLocalizedText("OUTDATED_VERSION_POPUP_TITLE"), Assert.Single(NativePopup.Shown).Title);
            Assert.False(Engine.QuitRequested);
            Do("popup " + LocalizationManager.GetLocalizedText("OUTDATED_VERSION_POPUP_BUTTON"));
            Assert.Equal(new[] { "market://details?id=" + Application.identifier }, Engine.OpenedUrls);
            Assert.True(Engine.QuitRequested);
        }

        // Offline (ping unanswered, server down) a restart's boot flags a poor network after a timeout, stops
        // after every retry (15 s apart) and offers the retry popup; back online, pressing it restarts the game.
        [Fact]
        public void OfflineTheBootStopsAfterItsRetriesAndTheRetryPopupRestartsTheGame()
        {
            Boot();
            var network = GameConfig.Instance.networkConfig;
            network.pingAddress = "10.255.255.1";
            GameHost.StopServer();
            var before = Contexts.sharedInstance;
            Container.Resolve<GameRestartService>().FlagGameRestart();
            StepUntil(() => Contexts.sharedInstance != before);
            var start = Time.time;
            StepUntil(() => Meta.hasPoorNetwork && Meta.poorNetwork.isPoor);
            Assert.InRange(Time.time - start, network.timeout, network.timeout + 0.5f);
            StepUntil(() => NativePopup.Shown.Count > 0, 4000);
            var expected = (network.retryCount + 1) * network.timeout + network.retryCount * 15f;
            Assert.InRange(Time.time - start, expected, expected + 1f);
            Assert.Equal(LocalizationManager.GetLocalizedText("Retry_Header"), Assert.Single(NativePopup.Shown).Title);
            Assert.False(Meta.currentNetworkStatus.status.InternetConnectionAvailable);
            Assert.True(Booting);

            network.pingAddress = _pingAddress;
            GameHost.StartServer(GameServer.GameServerStandIn.FreePort());
            before = Contexts.sharedInstance;
            Do("popup " + LocalizationManager.GetLocalizedText("RetryLogin_Button"));
            WaitForRestart(before);
            Assert.Equal(GameState.CharacterSelection, Meta.gameState.current);
            Assert.True(Manager<UserManager>.Instance.IsLoggedIn);
        }

        // On a poor network the main menu's Play and any round start are dropped, even two requests in one frame.
        [Fact]
        public void OnAPoorNetworkRequestsToPlayAreDropped()
        {
            Boot();
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            ToMainMenu();
            Meta.ReplacePoorNetwork(true);
            Do("click PlayButton");
            Do("wait 30");
            Assert.Equal(GameState.MainMenu, Meta.gameState.current);

            Contexts.sharedInstance.requests.isRoundStartRequest = true;
            Contexts.sharedInstance.requests.ReplaceGameStateChangeRequest(GameState.Endless);
            Do("wait 30");
            Assert.Equal(GameState.MainMenu, Meta.gameState.current);
        }

        // Every console command runs with plausible arguments (the match alerts
        // need the player's team); ResetGame's cleared save is what the cloud-sync command's restart loads.
        [Fact]
        public void EveryConsoleCommandRunsWithoutAnErrorAndAResetSurvivesTheRestart()
        {
            Boot();
            var coins = CurrencyManager.Coins;
            Manager<TeamManager>.Instance.CreateTeam("Console", null, false, () => { });
            Do("wait 10");
            ModalManager.CloseAllModals();
            var lines = new[]
            {
                "AddCoins 100", "AddGems 10", "AddExperience 50", "LevelUpTo 3", "AddTrick NeckStall", "AddAwardsPack", "LevelUpAlert",
                "BuyItem life", "ConsumeItem life", "BuyDisableAds", "ForceLanguage English", "SystemLanguage", "FbLogin",
                "AddFakeFriendId 1001 1002", "MatchAlertTest", "MatchAlert true 3 1 5 2", "DailyRewardsReset", "DailyRewardsForce",
                "DailyRewardsForceMissed", "ScheduleQuests 60", "ScheduleMatch 60", "SimulateRewardedReadyEntitas",
                "Save", "Load false", "Load true", "DeleteCloud", "ResetGame", "SimulateCloudSaveSyncCompleted",
            };
            Assert.Equal(CommandHandlers.Names.OrderBy(n => n), lines.Select(l => l.Split(' ')[0]).Distinct().OrderBy(n => n));
            var before = Contexts.sharedInstance;
            foreach (var line in lines)
            {
                Assert.Equal("OK", Do(line));
                Assert.Empty(Engine.Exceptions);
            }
            Assert.StartsWith("Error:", Do("LevelUpTo three"));
            // A command that throws is logged and answered, and the game goes on.
            Assert.StartsWith("Error: BuyItem", Do("BuyItem rocket"));
            Assert.Single(Engine.Exceptions);
            Engine.Exceptions.Clear();
            WaitForRestart(before);
            Assert.Empty(Engine.Exceptions);
            Assert.Equal((1, coins), (Meta.playerLevel.value, CurrencyManager.Coins));
        }

        // A location load renders the blurred snapshot from the main menu's camera anchor into the
        // texture that every blurred image shows.
        [Fact]
        public void ALocationLoadRendersTheBlurredBackgroundIntoEveryBlurredImage()
        {
            Boot();
            var image = GameObject.Find("BlurredBackground");
            var renderer = Object.FindObjectOfType<RenderBlurTexture>();
            var beach = LocationManager.GetLocationById("Beach");
            beach.SetOwned();
            LocationManager.LoadLocation(beach);
            Do("wait 30");

            var texture = Contexts.sharedInstance.ui.blurredTexture.renderTexture;
            Assert.Equal("Beach", Meta.currentLocation.value.id);
            Assert.Same(texture, image.GetComponent<RawImage>().texture);
            Assert.Same(texture, renderer.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().LastDestination);
            // It renders with the main camera, the one it moves to the anchor.
            Assert.Same(Camera.main, renderer.GetComponent<Camera>());
        }

        // Loading the world that is already loaded waits for its unload, then loads it anew.
        [Fact]
        public void ReloadingTheCurrentWorldLoadsItAgain()
        {
            Boot();
            var park = LocationManager.CurrentLocation;
            LocationManager.LoadLocation(park);
            Do("wait 30");

            Assert.False(LocationManager.IsLoading);
            Assert.True(SubSceneManager.IsSubSceneLoaded(park.scene));
            Assert.Same(park, Meta.currentLocation.value);
        }

        // An ad mutes music and effects while it runs without touching their saved switches;
        // switched off, they stay off after a fresh boot.
        [Fact]
        public void AnAdMutesTheSoundOnlyWhileItRunsAndTheSoundSwitchesAreSaved()
        {
            var folder = Boot();
            Func<bool> musicOn = () => Object.FindObjectOfType<Music>().GetComponent<AudioSource>().enabled;
            Func<float> sfx = () => ((UnityEngine.Audio.AudioMixer)typeof(SFX).GetField("_audioMixer", Private).GetValue(Object.FindObjectOfType<SFX>())).GetFloat("sfxVolume", out var v) ? v : float.NaN;
            var ads = Object.FindObjectOfType<AppodealProvider>();
            StepUntil(ads.IsRewardedReady);
            ads.ProvideRewarded("test");
            StepUntil(() => !musicOn() && sfx() == -80f, 10);
            Assert.True(!musicOn() && sfx() == -80f);
            Do("wait 10");
            Assert.True(musicOn() && sfx() == 0f && Music.IsEnabled && SFX.IsEnabled);

            Music.IsEnabled = false;
            SFX.IsEnabled = false;
            Do("Save");
            GameHost.Quit();
            Boot(folder);
            Assert.False(musicOn());
            Assert.Equal(-80f, sfx());
        }

        // The device of host/settings.json: the quality tier from its CPU (4 cores at 2000 MHz give MED, 8 give
        // HIGH) switches the location's HIGH-tier particles; an iOS screen narrower than 0.47 gets the iPhone X layout.
        [Fact]
        public void TheDeviceSetsTheQualityTierAndTheIPhoneXLayout()
        {
            Func<bool> particles = () => GameObject.Find("AmbientParticles") != null;
            Boot(device: new HostSettings.Device { platform = RuntimePlatform.IPhonePlayer, screenWidth = 1125, screenHeight = 2436 });
            Assert.Equal((QualityManager.QualityLevel.MED, 1, false), (QualityManager.Level, QualitySettings.GetQualityLevel(), particles()));
            Assert.Equal(new Vector2(800, 947), GameObject.Find("TopBarCanvas").GetComponent<CanvasScaler>().referenceResolution);
            Assert.Equal(new Vector2(0, -72.5f), ((RectTransform)GameObject.Find("SafeArea").transform).sizeDelta);

            Boot(device: new HostSettings.Device { processorCount = 8, screenWidth = 1125, screenHeight = 2436 });
            Assert.Equal((QualityManager.QualityLevel.HIGH, true), (QualityManager.Level, particles()));
            Assert.NotEqual(new Vector2(800, 947), GameObject.Find("TopBarCanvas").GetComponent<CanvasScaler>().referenceResolution);
        }
    }
}
