using System;
using System.Linq;
using System.Net.Http;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using Zalvevex.Http;
using Zenject;
using static Tests.GameRun;
using Object = UnityEngine.Object;

namespace Tests
{
    // The online jobs (J34-J39) through the game's REST client, each test on a fresh game server stand-in;
    // other players are other devices posting to the server directly.
    [Collection("Engine")]
    public class AccountTests : IDisposable
    {
        static readonly HttpClient Http = new HttpClient();

        public AccountTests()
        {
            GameHost.StopServer();
            GameHost.StartServer(GameServer.GameServerStandIn.FreePort());
            FB.LogOut();
            FB.StandIn.FriendIds.Clear();
        }

        public void Dispose() => GameHost.ShutDown();

        [Fact]
        public void AUsernameIsValidatedThenSetOnTheServerAndATakenOneIsRefused()
        {
            OtherPlayer("device-b", "Taken Name");
            Boot();
            var panel = new GameObject("CreateUserPanel", typeof(RectTransform));
            var creation = Child("Creation", panel);
            var input = Child("NameInput", creation, typeof(InputField), typeof(InputFieldValidator)).GetComponent<InputField>();
            var button = Child("CreateButton", creation, typeof(Image), typeof(Button)).GetComponent<Button>();
            var create = panel.AddComponent<CreateUserButton>();
            Set(create, "_createButton", button);
            Set(create, "_creationPanel", creation);
            Set(create, "_indicator", Child("Indicator", panel, typeof(LoadingIndicator)).GetComponent<LoadingIndicator>());
            Container.InjectGameObject(panel);
            Do("wait 1");
            input.text = "ab";
            Assert.False(button.interactable);
            button.OnPointerClick(new PointerEventData(null));
            input.text = "taken name";
            Assert.True(button.interactable);
            Answered(() => button.OnPointerClick(new PointerEventData(null)));
            Assert.Equal((true, null), (creation.activeSelf, Manager<UserManager>.Instance.UserName));
            Assert.Contains(ModalTexts(), t => t.EndsWith("USERNAME_TAKEN"));
            ModalManager.CloseAllModals();

            input.text = "Kicker One";
            Answered(() => button.OnPointerClick(new PointerEventData(null)));
            var stored = (string)Post("UserService/GetUserStats", new { userId = Manager<UserManager>.Instance.UserId })["Name"];
            Assert.Equal(("Kicker One", "Kicker One", GameState.MainMenu), (Manager<UserManager>.Instance.UserName, stored, Meta.gameState.current));
        }

        [Fact]
        public void ConnectingFacebookSendsTheIdAndGivesTheFirstConnectRewardOnce()
        {
            Boot();
            var reward = Resources.Load<GameConfig>("GameConfig").connectFbRewardConfig;
            var connect = new GameObject("ConnectFacebookButton", typeof(RectTransform), typeof(Image), typeof(Button), typeof(ConnectFacebookButton));
            Container.InjectGameObject(connect);
            Do("wait 1");
            var rewarded = (CurrencyManager.Coins + reward.softCurrency, CurrencyManager.Gems + reward.hardCurrency);
            Do("click ConnectFacebookButton");
            CloseAlerts();
            Assert.False(connect.GetComponent<Button>().interactable);
            Assert.Equal(FB.StandIn.UserId, Manager<UserManager>.Instance.LoggedUser.FacebookId);
            Assert.Equal(rewarded, (CurrencyManager.Coins, CurrencyManager.Gems));

            Container.Resolve<FacebookUtil>().Logout();
            Do("click ConnectFacebookButton");
            CloseAlerts();
            Assert.True(Manager<UserManager>.Instance.IsLoggedInToFb);
            Assert.Equal(rewarded, (CurrencyManager.Coins, CurrencyManager.Gems));
        }

        [Fact]
        public void FacebookFriendsHighScoresAreListedAndTheNextOneToBeatIsKnown()
        {
            FB.StandIn.FriendIds.AddRange(new[] { "fb-best", "fb-second" });
            OtherPlayer("device-best", "Best", "fb-best", 5000);
            OtherPlayer("device-second", "Second", "fb-second", 300);
            OtherPlayer("device-stranger", "Stranger", "fb-stranger", 9000);
            Boot();
            Manager<FacebookManager>.Instance.Login();
            Do("wait 20");
            var listed = Meta.GetGroup(MetaMatcher.FriendsListElement).GetEntities().Select(e => e.friendsListElement.user).OrderBy(u => u.placeOnFriendsList);
            Assert.Equal(new[] { ("Best", 5000, 1), ("Second", 300, 2) }, listed.Select(u => (u.Name, u.HighScore, u.placeOnFriendsList)));
            var next = 0;
            Manager<FriendsManager>.Instance.GetAvatarForHighScore(100, ref next);
            Assert.Equal(300, next);
        }

        [Fact]
        public void ATeamIsCreatedFoundJoinedAndLedByRankThenLeft()
        {
            var b = OtherPlayer("device-b", "Bee");
            var c = OtherPlayer("device-c", "Cee");
            Boot();
            var teams = Manager<TeamManager>.Instance;
            CreateTeam("Kickers");
            Assert.Equal((true, "Kickers", false), (teams.IsTeamAdmin, Manager<UserManager>.Instance.LoggedUser.TeamName, Meta.flagTeamJoinedRewardAvailable));
            var kickers = teams.CurrentTeamId;
            FindTeamsResult found = null;
            Answered(() => Manager<TeamService>.Instance.FindTeams("kick", 4, (e, r) => found = r));
            Assert.Equal("Kickers", found.Results.Single().Name);
            foreach (var token in new[] { "device-b", "device-c" }) Post("TeamService/JoinTeam", new { token, teamId = kickers });
            Answered(() => teams.RefreshUserTeam());
            Assert.Equal(3, teams.UserTeam.Scores.Length);
            string error = "unset";
            Answered(() => teams.PromotePlayer(b, (e, t) => error = e));
            Assert.Equal((null, UserRank.Elder), (error, teams.GetTeamMember(b).Role));
            Answered(() => teams.DemotePlayer(b, (e, t) => { }));
            Assert.Equal(UserRank.Member, teams.GetTeamMember(b).Role);
            Answered(() => teams.KickPlayer(c, (e, t) => { }));
            Assert.Equal(new[] { b, Manager<UserManager>.Instance.UserId }, teams.UserTeam.Scores.Select(m => m.UserId).OrderBy(id => id));

            Answered(() => teams.LeaveTeam());
            Assert.Equal((false, 0L), (teams.UserInTeam, Manager<UserManager>.Instance.LoggedUser.TeamId));
            var afterLeave = ModalTexts();
            var matchAfterLeave = Manager<MatchManager>.Instance.MatchId;
            ModalManager.CloseAllModals();

            // The name is taken now that Bee leads Kickers: the server's refusal reaches the player, who stays out.
            var created = false;
            Answered(() => teams.CreateTeam("KICKERS", null, false, () => created = true));
            Assert.False(created || teams.UserInTeam);
            Assert.Contains(LocalizationManager.GetLocalizedText(TeamManager.TEAM_CREATING_ERROR_CODE), ModalTexts());
            ModalManager.CloseAllModals();

            // A join made on the server (src has no client call for it) is picked up at the next login.
            Post("TeamService/JoinTeam", new { token = Manager<UserManager>.Instance.Token, teamId = kickers });
            Answered(() => Manager<UserManager>.Instance.Login());
            Assert.Equal(b, teams.UserTeam.Admin);

            // Leaving told the player and forgot the match.
            Assert.Contains(LocalizationManager.GetLocalizedText(TeamManager.TEAM_LEAVING_OK_CODE), afterLeave);
            Assert.Equal(-1, matchAfterLeave);
        }

        [Fact]
        public void ARoundsScoreGoesToTheTeamsMatchAndTheMatchEndShowsTheMatchAlert()
        {
            Boot();
            var teams = Manager<TeamManager>.Instance;
            CreateTeam("Strikers");
            OtherPlayer("device-b", "Bee");
            Post("TeamService/CreateTeam", new { token = "device-b", teamName = "Rivals" });
            Answered(() => teams.RefreshUserTeam());
            Assert.True(teams.CurrentMatchId > 0);
            Assert.Equal(teams.CurrentMatchId, Manager<MatchManager>.Instance.MatchId);

            CurrentMatchResult update = null;
            Manager<MatchManager>.Instance.MatchResultsUpdated.Add(r => update = r);
            EnterEndlessAndStartRound();
            PlayTrick();
            PlayTrick();
            Miss();
            Do("wait 200");
            Assert.Equal(RoundState.Finished, Round);
            Assert.True(RoundManager.Score.Value > 0);
            Assert.Equal((RoundManager.Score.Value, 0), (update.GetTeamScore(teams.CurrentTeamId).Score, update.GetTeamScore(teams.CurrentTeamId, true).Score));

            var ended = 0;
            Manager<MatchManager>.Instance.MatchEnded += () => ended++;
            GameHost.Server.EndCurrentMatches();
            Answered(() => teams.RefreshUserTeam());
            Assert.Equal((1, 1, false), (ended, teams.UserTeam.Stars, ShrekinhioAlertManager.Instance.IsEmpty));
            Answered(() => Container.Resolve<GameStateService>().SetState(GameState.MainMenu));
            Assert.NotNull(Object.FindObjectOfType<MatchAlertAnimation>());
        }

        [Fact]
        public void ChatMessagesAreSentAndTeammatesMessagesReadBack()
        {
            Boot();
            var teams = Manager<TeamManager>.Instance;
            CreateTeam("Talkers");
            var b = OtherPlayer("device-b", "Bee");
            Post("TeamService/JoinTeam", new { token = "device-b", teamId = teams.CurrentTeamId });
            var chat = Manager<ChatManager>.Instance;
            var polls = 0;
            chat.MessagesDownloadedSuccessfully.Add(() => polls++);
            Container.Resolve<GameStateService>().SetState(GameState.MainMenu);
            StepUntil(() => polls >= 1);

            chat.Send("hello team");
            Assert.True(chat.Messages[0].IsSending);
            Do("wait 5");
            Assert.False(chat.Messages[0].IsSending || chat.Messages[0].SendingFailed);
            Assert.Contains(Post("ChatService/GetMessagesByCount", new { channelId = teams.CurrentTeamId, count = 10 }), m => (string)m["Body"] == "hello team");

            var downloaded = 0;
            chat.NewMessagesDownloaded.Add(m => downloaded++);
            Post("ChatService/SendNew", new { userId = b, channelId = teams.CurrentTeamId, message = "hi back" });
            StepUntil(() => polls >= 3);
            Assert.Equal(new[] { "hi back", "hello team" }, chat.Messages.Select(m => m.Body));
            Assert.Equal(("Bee", 1), (chat.Messages[0].UserName, downloaded));
        }

        [Fact]
        public void WithTheServerDownRequestsFailToTheCallerAndWorkAgainOnceItIsBack()
        {
            Boot();
            var users = Manager<UserManager>.Instance;
            bool? loggedIn = null;
            string error = null;
            GameHost.StopServer();
            try
            {
                users.Login(ok => loggedIn = ok);
                Answered(() => users.SetUsername("Offline", (e, u) => error = e));
                Assert.NotNull(error);
                Assert.Equal((false, false, false), (loggedIn.Value, Manager<RequestRunner>.Instance.ServerRunning, Meta.currentNetworkStatus.status.ServerAvailable));
            }
            finally
            {
                GameHost.StartServer(GameServer.GameServerStandIn.FreePort());
            }
            Answered(() => users.Login(ok => loggedIn = ok));
            Assert.Equal((true, true, true), (loggedIn.Value, Manager<RequestRunner>.Instance.ServerRunning, Meta.currentNetworkStatus.status.ServerAvailable));
        }

        static DiContainer Container => Object.FindObjectOfType<SceneContext>().Container;
        static string[] ModalTexts() => Object.FindObjectsOfType<ModalLayout>().Select(l => l._content.text).ToArray();

        // Creates the player's team through TeamManager and taps through the "created" modal and the join reward.
        static void CreateTeam(string name)
        {
            var created = false;
            Answered(() => Manager<TeamManager>.Instance.CreateTeam(name, null, false, () => created = true));
            Assert.True(created);
            ModalManager.CloseAllModals();
            CloseAlerts();
        }

        // A request through the game's code, stepped until its answer has arrived (a request takes two frames or more).
        static void Answered(Action request)
        {
            request();
            Do("wait 10");
        }

        // Another player's device: its own token, posted straight to the server as its game would.
        static long OtherPlayer(string token, string name, string fbId = null, int highscore = 0)
        {
            var id = (long)Post("UserService/Login", new { token })["UserId"];
            Post("UserService/SetUsername", new { token, username = name });
            Post("UserService/SetFacebookId", new { token, fbId });
            Post("UserService/AddScore", new { token, score = highscore, highscore });
            return id;
        }

        static JToken Post(string path, object body)
        {
            var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");
            return JToken.Parse(Http.PostAsync(GameHost.Server.Url + path, content).Result.Content.ReadAsStringAsync().Result);
        }

        static GameObject Child(string name, GameObject parent, params Type[] components)
        {
            var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }
}
