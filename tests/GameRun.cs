using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;

namespace Tests
{
    // Boots the game as the program does (GameHost.Boot) and plays it through the host's typed lines.
    public static class GameRun
    {
        public static string Boot(string dataFolder = null, HostSettings.Device device = null, params string[] friendIds)
        {
            if (GameHost.Server == null)
            {
                GameHost.StartServer(GameServer.GameServerStandIn.FreePort());
            }
            var settings = new HostSettings
            {
                dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")),
                remoteSettingsFile = Path.Combine(AppContext.BaseDirectory, "remote-settings.json"),
                storePricesFile = Path.Combine(AppContext.BaseDirectory, "store-prices.json"),
                device = device ?? new HostSettings.Device(),
                friendIds = friendIds.ToList(),
            };
            // A new device for a new save folder: a new user on the server (unless the caller's device names its id).
            if (settings.device.deviceId == new HostSettings.Device().deviceId)
            {
                settings.device.deviceId = Path.GetFileName(settings.dataFolder);
            }
            // A start is a new process: the Facebook SDK and the game's wrapper of it begin uninitialized.
            GameHost.ShutDown();
            typeof(FacebookUtil).GetField("Initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
            typeof(AccessToken).GetProperty("CurrentAccessToken").SetValue(null, null);
            GameHost.Boot(settings);
            return settings.dataFolder;
        }

        public static MetaContext Meta
        {
            get { return Contexts.sharedInstance.meta; }
        }

        public static string Do(string line)
        {
            return GameHost.Command(line);
        }

        // A new player goes on from the start screen to the main menu, as the tutorial's end takes them; there the
        // offer that the menu shows first is closed, and the day's reward of the calendar claimed.
        public static void ToMainMenu()
        {
            if (Meta.gameState.current == GameState.CharacterSelection)
            {
                UnityEngine.Object.FindObjectOfType<Zenject.SceneContext>().Container.Resolve<GameStateService>().RequestStateChange(GameState.MainMenu);
            }
            Do("wait 30");
            if (UnityEngine.Object.FindObjectOfType<Zalvevex.Common.GUI.ModalWindow>() != null)
            {
                Do("click CloseButton");
            }
            if (!Do("click DailyRewardsClaimButton").StartsWith("no "))
            {
                CloseAlerts();
                Do("click DailyRewardsHomeButton");
            }
        }

        public static void EnterEndlessAndStartRound()
        {
            ToMainMenu();
            Do("click PlayButton");
            Do("wait 60");
            Do("tap left");
            Xunit.Assert.True(Round == RoundState.Running, GameHost.Describe() + " " + RoundManager.LastFailReason);
        }

        // Plays the current trick: taps (or holds and releases a stall) `offset` frames after its perfect moment.
        public static void PlayTrick(int offset = 0)
        {
            var state = TrickManager.CurrentState;
            var side = state.Parameters.side == TrickSide.Left ? "left" : state.Parameters.side == TrickSide.Right ? "right" : "both";
            if (state is StallTrickState)
            {
                Do("wait " + (FramesToPerfect() - 1 + offset));
                Do("hold " + side);
                Do("wait " + (FramesToPerfect() - 1));
                Do("release " + side);
            }
            else
            {
                Do("wait " + (FramesToPerfect() - 1 + offset));
                Do("tap " + side);
            }
        }

        public static void StepUntil(Func<bool> done, int frames = 600)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                Engine.Step();
            }
        }

        public static bool Booting => UnityEngine.Object.FindObjectOfType<BootStrapper>() != null;

        // A game restart has run its new boot to the end.
        public static void WaitForRestart(Contexts before)
        {
            StepUntil(() => Contexts.sharedInstance != before && !Booting && Meta.hasGameState);
            Do("wait 10");
            Xunit.Assert.NotSame(before, Contexts.sharedInstance);
        }

        // Taps through the alert splashes on screen, as the player does, until none is left.
        public static void CloseAlerts()
        {
            for (int i = 0; i < 20; i++)
            {
                Do("wait 30");
                if (Do("click AlertContinueButton").StartsWith("no ") && Do("click AlertOpenPackButton").StartsWith("no "))
                {
                    return;
                }
            }
        }

        // A tap on both sides half a second before the next contact: a miss.
        public static void Miss()
        {
            Do("wait " + (FramesToPerfect() - 30));
            Do("tap both");
        }

        // Frames to the next contact's perfect moment (one less than a frame away is the one being played): a bounce trick's next bounce, else the timing window's middle.
        public static int FramesToPerfect()
        {
            for (int i = 0; i < 600 && PerfectTime() < Time.time + Engine.FrameLength; i++)
            {
                Engine.Step();
            }
            return Mathf.Max(1, Mathf.RoundToInt((PerfectTime() - Time.time) / Engine.FrameLength));
        }

        static float PerfectTime()
        {
            var bounce = TrickManager.CurrentState as BounceTrickState;
            if (bounce != null)
            {
                return bounce.NextBounceTime;
            }
            var t = Meta.hasCurrentTrickTimings ? Meta.currentTrickTimings : null;
            return t == null ? 0 : (t.minPerfect + t.maxPerfect) / 2;
        }

        public static RoundState Round
        {
            get { return Meta.roundState.value; }
        }
    }
}
