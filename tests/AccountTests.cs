using System;
using System.Linq;
using System.Net.Http;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using Zenject;
using static Tests.GameRun;
using Object = UnityEngine.Object;

namespace Tests
{
    // The online features through the host's screens, each test on a fresh game server stand-in;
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
        }

        public void Dispose() => GameHost.ShutDown();

        // The first screen asks for a name: too short can't be sent, a taken one is refused with the server's word.
        [Fact]
        public void ANameIsValidatedThenSetOnTheServerAndATakenOneIsRefused()
        {
            OtherPlayer("device-b", "Taken Name");
            Boot();
            Do("wait 1");
            Do("type NameInput ab");
            Assert.Contains("fields: NameInput \"ab\"", Do("screen"));
            Assert.StartsWith("no button", Do("click CreateUserButton"));
            Do("type NameInput taken name");
            Do("click CreateUserButton");
            Do("wait 10");
            Assert.Equal((GameState.CharacterSelection, null), (Meta.gameState.current, Manager<UserManager>.Instance.UserName));
            Assert.Contains(ModalTexts(), t => t.EndsWith("USERNAME_TAKEN"));
            CloseModals();

            Do("type NameInput Kicker One");
            Do("click CreateUserButton");
            Do("wait 10");
            var id = Manager<UserManager>.Instance.UserId;
            Assert.Equal(("Kicker One", GameState.MainMenu), ((string)Post("UserService/GetUserStats", new { userId = id })["Name"], Meta.gameState.current));
            ToMainMenu();
            Do("click AccountButton");
            Assert.Equal(("Hello! , Kicker One", "Player ID: " + id, "Version " + Application.version),
                (Text("UserName"), Text("UserIdLabel"), Text("VersionLabel")));
        }

        // With the server gone: the name isn't set, the entry comes back, and works once the server is back.
        [Fact]
        public void WithTheServerDownTheNameFailsAndTheEntryComesBack()
        {
            Boot();
            GameHost.Server.Stop();
            Do("wait 1");
            Do("type NameInput Offline One");
            Do("click CreateUserButton");
            Do("wait 10");
            Assert.Equal(GameState.CharacterSelection, Meta.gameState.current);
            Assert.Contains(ModalTexts(), t => t.StartsWith(LocalizationManager.GetLocalizedText("fb_username_error")));
            CloseModals();
            GameHost.Server.Start();
            Do("click CreateUserButton");
            Do("wait 10");
            Assert.Equal(("Offline One", GameState.MainMenu), (Manager<UserManager>.Instance.UserName, Meta.gameState.current));
        }

        // The account panel's connect button; the first connect's reward reaches the wallet once.
        [Fact]
        public void ConnectingFacebookSendsTheIdAndGivesTheFirstConnectRewardOnce()
        {
            EnterMenu("Kicker One");
            var reward = Resources.Load<GameConfig>("GameConfig").connectFbRewardConfig;
            var rewarded = (CurrencyManager.Coins + reward.softCurrency, CurrencyManager.Gems + reward.hardCurrency);
            Do("click AccountButton");
            Assert.Equal("+500<sprite name=\"Coin\">", Text("Reward"));
            Do("click ConnectFacebookButton");
            CloseAlerts();
            Assert.StartsWith("no button", Do("click ConnectFacebookButton"));
            Assert.Equal(FB.StandIn.UserId, Manager<UserManager>.Instance.LoggedUser.FacebookId);
            Assert.Equal(rewarded, (CurrencyManager.Coins, CurrencyManager.Gems));

            Container.Resolve<FacebookUtil>().Logout();
            Do("click ConnectFacebookButton");
            CloseAlerts();
            Assert.True(Manager<UserManager>.Instance.IsLoggedInToFb);
            Assert.Equal(rewarded, (CurrencyManager.Coins, CurrencyManager.Gems));
        }

        // Friends (the Facebook stand-in's friend ids) with their high scores on the Social page and after a round.
        [Fact]
        public void FacebookFriendsHighScoresAreListedOnTheSocialPageAndAfterARound()
        {
            OtherPlayer("device-best", "Best", "fb-best", 5000);
            OtherPlayer("device-second", "Second", "fb-second", 300);
            OtherPlayer("device-stranger", "Stranger", "fb-stranger", 9000);
            EnterMenu("Kicker One", social: true);
            Do("click FriendsTabButton");
            Assert.Equal(new[] { "Kicker One" }, Rows("FriendRow(Clone)", "Name"));
            FB.StandIn.FriendIds.AddRange(new[] { "fb-best", "fb-second" });
            Do("click FriendsConnectFacebookButton");
            CloseAlerts();
            Do("wait 20");
            Assert.Equal(new[] { "Best", "Second" }, Rows("FriendRow(Clone)", "Name"));
            Assert.Equal(new[] { "5000", "300" }, Rows("FriendRow(Clone)", "Score"));

            EnterEndlessAndStartRound();
            Miss();
            Do("wait 300");
            Assert.Equal(new[] { "5000", "300", "0" }, Rows("FacebookFriend(Clone)", "Score"));
            Assert.StartsWith("no button", Do("click ResultConnectFacebookButton"));
        }

        // The Facebook login is kept on the device: started again, the player is still connected and his friends are listed.
        [Fact]
        public void AConnectedPlayerIsStillConnectedAtTheNextStart()
        {
            OtherPlayer("device-best", "Best", "fb-best", 5000);
            EnterMenu("Kicker One", social: true);
            var folder = Engine.PersistentDataPath;
            Do("click FriendsTabButton");
            Do("click FriendsConnectFacebookButton");
            CloseAlerts();
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            GameHost.Quit();

            Boot(folder, null, "fb-best");
            ToMainMenu();
            Do("click SocialTabButton");
            Do("click FriendsTabButton");
            Do("wait 20");
            Assert.StartsWith("no button", Do("click FriendsConnectFacebookButton"));
            Assert.Equal(new[] { "Best", "Kicker One" }, Rows("FriendRow(Clone)", "Name"));
        }

        // A team is found and joined from the Social page (a friend's private one refuses), the join reward comes once;
        // a leader promotes, demotes and kicks from a member's details, and leaves; a refused kick keeps his team.
        [Fact]
        public void ATeamIsJoinedFromTheSearchAPrivateOneRefusesAndALeaderManagesItsMembers()
        {
            OtherPlayer("device-s", "Shy", "fb-shy");
            OtherPlayer("device-r", "Rex");
            Post("TeamService/CreateTeam", new { token = "device-s", teamName = "Secret", isPrivate = true });
            Post("TeamService/CreateTeam", new { token = "device-r", teamName = "Rivals" });
            EnterMenu("Kicker One", social: true);
            var teams = Manager<TeamManager>.Instance;
            FB.StandIn.FriendIds.Add("fb-shy");
            Do("click SocialConnectFacebookButton");
            CloseAlerts();
            Do("wait 20");
            Do("click FriendsTeam(Clone)");
            Do("wait 10");
            Assert.Contains("Could not join the team: " + LocalizationManager.GetLocalizedText("server_error.TEAM_PRIVATE"), ModalTexts());
            Do("click ModalButton(Clone)");

            Do("type FindTeamInput riv");
            Do("click FindTeamButton");
            Do("wait 10");
            Do("click FoundTeam(Clone)");
            Do("wait 10");
            Assert.Equal(("Rivals", true), (Manager<UserManager>.Instance.LoggedUser.TeamName, teams.UserInTeam));
            Assert.StartsWith("no button", Do("click FindResultsCloseButton"));
            Assert.True(Meta.flagTeamJoinedRewardAvailable);
            Do("click ModalButton(Clone)");
            Do("wait 5");
            Assert.False(Meta.flagTeamJoinedRewardAvailable);
            CloseAlerts();

            var me = Manager<UserManager>.Instance.UserId;
            Do("click Member" + me);
            Do("wait 10");
            Do("click LeaveTeamButton");
            Do("wait 10");
            Assert.Equal((false, 0L), (teams.UserInTeam, Manager<UserManager>.Instance.LoggedUser.TeamId));
            Assert.Contains(LocalizationManager.GetLocalizedText(TeamManager.TEAM_LEAVING_OK_CODE), ModalTexts());
            CloseModals();

            CreateTeam("Kickers");
            var b = OtherPlayer("device-b", "Bee");
            Post("TeamService/JoinTeam", new { token = "device-b", teamId = teams.CurrentTeamId });
            EnterMenuAgain();
            foreach (var step in new[] { ("PromoteButton", UserRank.Elder), ("DemoteButton", UserRank.Member) })
            {
                Do("click Member" + b);
                Do("wait 10");
                Do("click " + step.Item1);
                Do("click ModalButton(Clone)");
                Do("wait 10");
                Assert.Equal(step.Item2, teams.GetTeamMember(b).Role);
                CloseModals();
                Do("click UserDetailsCloseButton");
            }
            Do("click Member" + b);
            Do("wait 10");
            Do("click KickButton");
            Do("click ModalButton(Clone)");
            Do("wait 10");
            Assert.Equal(new[] { me }, teams.UserTeam.Scores.Select(m => m.UserId));

            // A kick the server refuses (the member left meanwhile) leaves the leader in his team.
            CloseModals();
            Post("TeamService/JoinTeam", new { token = "device-b", teamId = teams.CurrentTeamId });
            EnterMenuAgain();
            Do("click Member" + b);
            Do("wait 10");
            Post("TeamService/LeaveTeam", new { token = "device-b", teamId = teams.CurrentTeamId });
            Do("click KickButton");
            Do("click ModalButton(Clone)");
            Do("wait 10");
            Assert.Contains(LocalizationManager.GetLocalizedText("server_error.SERVER_ERROR"), ModalTexts());
            Assert.Equal(("Kickers", true), (teams.UserTeam?.Name, teams.UserInTeam));
        }

        // Creating a team: a player who never set a name (the tutorial's way into the menu) is asked for one first;
        // a taken team name is refused by the server and nothing is paid.
        [Fact]
        public void CreatingATeamAsksForANameFirstAndATakenTeamNameIsRefusedUnpaid()
        {
            OtherPlayer("device-b", "Bee");
            Post("TeamService/CreateTeam", new { token = "device-b", teamName = "Kickers" });
            Boot();
            Meta.ReplaceOnboardingState(OnboardingState.Done);
            Container.Resolve<GameStateService>().RequestStateChange(GameState.MainMenu);
            Do("wait 30");
            CloseModals();
            Do("click DailyRewardsClaimButton");
            CloseAlerts();
            Do("click DailyRewardsHomeButton");
            Do("LevelUpTo 3");
            CloseAlerts();
            Do("click SocialTabButton");
            var coins = CurrencyManager.Coins;
            Do("type TeamNameInput KICKERS");
            Do("click CreateTeamButton");
            Do("click ModalButton(Clone)");
            Do("type SetUsernameInput ab");
            Assert.StartsWith("no button", Do("click SetUsernameButton"));
            Do("type SetUsernameInput Kicker One");
            Do("click SetUsernameButton");
            Do("wait 10");
            Assert.False(Shown("SetUsernamePanel"));
            Do("wait 10");
            Assert.Equal("Kicker One", Manager<UserManager>.Instance.UserName);
            Assert.Contains(string.Format(LocalizationManager.GetLocalizedText(TeamManager.TEAM_CREATING_ERROR_CODE), LocalizationManager.GetLocalizedText("server_error.TEAM_NAME_TAKEN")), ModalTexts());
            Assert.Equal((false, coins), (Manager<TeamManager>.Instance.UserInTeam, CurrencyManager.Coins));
        }

        // A player without a name creates a team: the name prompt closes back onto the main menu, not a blank one.
        [Fact]
        public void ANamelessPlayerCreatingATeamIsBackOnTheMainMenu()
        {
            Boot();
            ToMainMenu();
            Do("LevelUpTo 3");
            CloseAlerts();
            EnterMenuAgain();
            Do("click SocialTabButton");
            Do("type TeamNameInput Kickers");
            Do("click CreateTeamButton");
            Do("click ModalButton(Clone)");
            Do("type SetUsernameInput Kicker_One");
            Do("click SetUsernameButton");
            Do("wait 10");
            Assert.Equal("Kickers", Manager<TeamManager>.Instance.UserTeam.Name);
            Do("click ModalButton(Clone)");
            CloseAlerts();
            Assert.Contains("PlayTabButton", Do("screen"));
        }

        // The round's score goes to the team's match on the match frames; at the match's end the match alert shows.
        [Fact]
        public void ARoundsScoreGoesToTheTeamsMatchAndTheMatchEndShowsTheMatchAlert()
        {
            EnterMenu("Kicker One", social: true);
            CreateTeam("Strikers");
            GameHost.Server.MatchLength = TimeSpan.FromSeconds(5);
            OtherPlayer("device-b", "Bee");
            Post("TeamService/CreateTeam", new { token = "device-b", teamName = "Rivals" });
            EnterMenuAgain();

            EnterEndlessAndStartRound();
            PlayTrick();
            PlayTrick();
            Miss();
            Do("wait 200");
            Assert.True(RoundManager.Score.Value > 0);
            Do("click MenuButton");
            Do("wait 30");
            Do("click SocialTabButton");
            Assert.Equal(("Strikers", "Rivals", RoundManager.Score.Value + "<sprite name=\"Point\">"),
                (Text("MyTeamFrame/Name"), Text("OpponentTeamFrame/Name"), Text("MyTeamFrame/Points")));

            // The match's time runs out on the server; the game refreshes the team when it ends, and the match alert comes among the menu's alerts.
            System.Threading.Thread.Sleep(5000);
            StepUntil(() => Manager<TeamManager>.Instance.UserTeam.Stars == 1, 1200);
            for (int i = 0; i < 10 && Object.FindObjectOfType<MatchAlertAnimation>() == null; i++)
            {
                Do("click AlertContinueButton");
                Do("wait 30");
            }
            Assert.NotNull(Object.FindObjectOfType<MatchAlertAnimation>());
        }

        // The chat tab: an empty message isn't sent, a message is, and a teammate's is read back with the tab's mark.
        [Fact]
        public void ChatMessagesAreSentAndTeammatesMessagesReadBack()
        {
            EnterMenu("Kicker One", social: true);
            CreateTeam("Talkers");
            var teams = Manager<TeamManager>.Instance;
            var b = OtherPlayer("device-b", "Bee");
            Post("TeamService/JoinTeam", new { token = "device-b", teamId = teams.CurrentTeamId });
            EnterMenuAgain();
            Do("click ChatTabButton");
            StepUntil(() => Manager<ChatManager>.Instance.OldMessagesDownloaded);
            Do("click ChatSendButton");
            Assert.Equal((0, LocalizationManager.GetLocalizedText("chat_bait")), (Rows("ChatMessage(Clone)", "MyMessage/Message").Length, Text("NoMessages")));

            Do("type ChatInput hello team");
            Do("click ChatSendButton");
            Do("wait 10");
            Assert.Equal(new[] { "hello team" }, Rows("ChatMessage(Clone)", "MyMessage/Message"));
            Assert.Contains(Post("ChatService/GetMessagesByCount", new { channelId = teams.CurrentTeamId, count = 10 }), m => (string)m["Body"] == "hello team");

            Do("click TeamTabButton");
            Post("ChatService/SendNew", new { userId = b, channelId = teams.CurrentTeamId, message = "hi back" });
            StepUntil(() => Shown("ChatAchtung"), 1200);
            Do("click ChatTabButton");
            Assert.Equal(new[] { "hi back" }, Rows("ChatMessage(Clone)", "OtherMessage/Message"));
            Assert.Equal(new[] { "Bee" }, Rows("ChatMessage(Clone)", "OtherMessage/Author"));
            Assert.False(Shown("ChatAchtung"));
        }

        [Fact]
        public void MyOwnChatMessagesAreListedAgainAfterLeavingAndRejoiningTheTeam()
        {
            OtherPlayer("device-b", "Bee");
            Post("TeamService/CreateTeam", new { token = "device-b", teamName = "Talkers" });
            EnterMenu("Kicker One", social: true);
            for (int join = 0; join < 2; join++)
            {
                Do("type FindTeamInput tal");
                Do("click FindTeamButton");
                Do("wait 10");
                Do("click FoundTeam(Clone)");
                Do("wait 10");
                CloseModals();
                CloseAlerts();
                Do("wait " + (int)(ChatManager.DownloadMessagesInterval * 60 + 30));
                Do("click ChatTabButton");
                if (join == 0)
                {
                    Do("type ChatInput hello team");
                    Do("click ChatSendButton");
                    Do("wait 10");
                    Do("click TeamTabButton");
                    Do("click Member" + Manager<UserManager>.Instance.UserId);
                    Do("wait 10");
                    Do("click LeaveTeamButton");
                    Do("wait 10");
                    Assert.False(Manager<TeamManager>.Instance.UserInTeam);
                    CloseModals();
                }
            }
            Assert.Equal(new[] { "hello team" }, Rows("ChatMessage(Clone)", "MyMessage/Message"));
        }

        // A teammate's messages before and after my own are each listed once.
        [Fact]
        public void ChatMessagesAroundMyOwnAreListedOnce()
        {
            EnterMenu("Alice", social: true);
            CreateTeam("Chatters");
            var team = Manager<TeamManager>.Instance.CurrentTeamId;
            var b = OtherPlayer("device-b", "Bee");
            Post("TeamService/JoinTeam", new { token = "device-b", teamId = team });
            EnterMenuAgain();
            Do("click ChatTabButton");
            // Bee writes at the start of a second; the poll that fetches it and my reply come within that second.
            System.Threading.Thread.Sleep(1000 - DateTime.Now.Millisecond);
            Post("ChatService/SendNew", new { userId = b, channelId = team, message = "hi team" });
            Post("ChatService/SendNew", new { userId = b, channelId = team, message = "second" });
            StepUntil(() => Rows("ChatMessage(Clone)", "OtherMessage/Message").Length > 0);
            Do("type ChatInput hello Bee");
            Do("click ChatSendButton");
            Do("wait 10");
            Post("ChatService/SendNew", new { userId = b, channelId = team, message = "welcome Alice" });
            StepUntil(() => Rows("ChatMessage(Clone)", "OtherMessage/Message").Contains("welcome Alice"), 1200);
            Assert.Equal(new[] { "hi team", "second", "welcome Alice" }, Rows("ChatMessage(Clone)", "OtherMessage/Message"));
            Assert.Equal(new[] { "hello Bee" }, Rows("ChatMessage(Clone)", "MyMessage/Message"));
        }

        static DiContainer Container => Object.FindObjectOfType<SceneContext>().Container;
        static string[] ModalTexts() => Object.FindObjectsOfType<ModalLayout>().Select(l => l._content.text).ToArray();

        // A new player names itself on the first screen and enters the main menu; for the Social page it reaches its level
        // and enters the menu again, which lifts the page's lock.
        static void EnterMenu(string name, bool social = false)
        {
            Boot();
            Do("wait 1");
            Do("type NameInput " + name);
            Do("click CreateUserButton");
            Do("wait 10");
            CloseModals();
            if (social)
            {
                Do("LevelUpTo 3");
                CloseAlerts();
                EnterMenuAgain();
                Do("click SocialTabButton");
            }
        }

        // Taps the close button of each modal window on the screen.
        static void CloseModals()
        {
            for (int i = 0; i < 5 && !Do("click CloseButton").StartsWith("no "); i++)
            {
            }
        }

        // Creates the player's team on the Social page and taps through the "created" modal and the join reward.
        static void CreateTeam(string name)
        {
            Do("type TeamNameInput " + name);
            Do("click CreateTeamButton");
            Do("click ModalButton(Clone)");
            Do("wait 10");
            Assert.Equal(name, Manager<TeamManager>.Instance.UserTeam.Name);
            Do("click ModalButton(Clone)");
            CloseAlerts();
        }

        // Out to the customization screen and back: the main menu's Social page updates the team as it is entered.
        static void EnterMenuAgain()
        {
            Do("click CustomizeButton");
            Do("wait 30");
            Do("click CustomizationDoneButton");
            Do("wait 30");
        }

        static Transform[] All(string name) =>
            Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == name && t.gameObject.activeInHierarchy).ToArray();

        static bool Shown(string name) => All(name).Length > 0;

        // The text of a shown label (a path from a shown object's name).
        static string Text(string path)
        {
            var parts = path.Split('/');
            var root = All(parts[0]).First();
            return Text(parts.Length > 1 ? root.Find(string.Join("/", parts.Skip(1))) : root);
        }

        // A label of each shown row of a list, in the list's order.
        static string[] Rows(string row, string label)
        {
            var parent = All(row).Select(t => t.parent).FirstOrDefault();
            return parent == null ? new string[0] : Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
                .Where(t => t.gameObject.name == row && t.gameObject.activeInHierarchy && t.Find(label).gameObject.activeInHierarchy)
                .Select(t => Text(t.Find(label))).ToArray();
        }

        static string Text(Transform label) =>
            label.GetComponent<TextMeshProUGUI>() != null ? label.GetComponent<TextMeshProUGUI>().text : label.GetComponent<Text>().text;

        // Another player's device: its own token, posted straight to the server as its game would; returns its token's user id.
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
    }
}
