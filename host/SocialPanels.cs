// The online screens: the account panel (name, player id, version, Facebook connect), the username
// prompt, the Social page's tabs (team: join lists, search, create, the match frames and the members;
// top teams; chat; friends' high scores), a member's details, and in the round the friends list on the
// result panel and the "beat your friend" view. Parts that read injected services as they wake are built
// inactive and shown once the scene is injected. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Endless.UI.ResultScreen;
using Zalvevex.Endless.UI.ResultScreen.Facebook;
using Zalvevex.GUI;
using Zalvevex.Matches;
using Zalvevex.Matches.Ui;

public static partial class GameHost
{
    // The account panel, opened from the Play page: the player's name and id, the version and the Facebook connect.
    static void BuildAccount(Transform play, PanelManager manager)
    {
        // The account panel lives under the panel manager, not under the Play page. Only the
        // button added to the Play page leads to it.
        var panel = UI("AccountPanel", manager.transform, typeof(CanvasGroup), typeof(Panel)).GetComponent<Panel>();
        // It is deactivated before its children are made. Unity then holds back Awake on the
        // scripts added beneath it until the panel is first pushed, and by then every field below
        // has been set.
        panel.gameObject.SetActive(false);
        // MenuCall gets the panel's method names as strings: the account button pushes the panel
        // and its X pops it. These strings must match methods on Panel.
        MenuCall(TextButton("AccountButton", play, "Account"), panel, "Push");
        MenuCall(TextButton("AccountCloseButton", panel.transform, "X"), panel, "Pop");
        var info = UI("UserInfo", panel.transform);
        UI("UserName", info.transform, typeof(Text));
        // UserInfo is handed only the profile picture. The UserName text made just above keeps no
        // reference here.
        Set(info.AddComponent<UserInfo>(), "_profilePic", UIImage("ProfilePic", info.transform));
        // Both labels start with empty text and carry the component their object is named for.
        Label("UserIdLabel", panel.transform, "").gameObject.AddComponent<UserIdLabel>();
        Label("VersionLabel", panel.transform, "").gameObject.AddComponent<VersionLabel>();

        // The connect button with its first-connect reward label.
        var connect = TextButton("ConnectFacebookButton", panel.transform, "Connect Facebook");
        // Reward is a text label, while WithReward and WithoutReward are bare objects. All three
        // sit inside the connect button, and ConnectFBRewardLabel gets the two bare objects as its
        // with/without markers.
        var reward = Label("Reward", connect.transform, "");
        var withLabel = UI("WithReward", connect.transform);
        var withoutLabel = UI("WithoutReward", connect.transform);
        var rewardLabel = reward.gameObject.AddComponent<ConnectFBRewardLabel>();
        rewardLabel._withLabel = withLabel;
        rewardLabel._withoutLabel = withoutLabel;
        connect.gameObject.AddComponent<ConnectFacebookButton>();
    }

    // The name entry on the first screen: a valid name set on the server leads to the main menu.
    static void BuildCreateUser(Transform parent)
    {
        var create = UI("CreateUser", parent);
        var creation = UI("Creation", create.transform);
        NameInput("NameInput", creation.transform);
        var button = TextButton("CreateUserButton", creation.transform, "OK");
        // OK starts non-interactable and is handed to CreateUserButton below, the only component
        // here given a reference to it.
        button.interactable = false;
        // The loading indicator sits beside the creation block, not inside it, so hiding
        // _creationPanel does not hide the indicator.
        var indicator = UI("CreateUserIndicator", create.transform, typeof(LoadingIndicator));
        indicator.SetActive(false);
        var createUser = create.AddComponent<CreateUserButton>();
        Set(createUser, "_createButton", button);
        Set(createUser, "_creationPanel", creation);
        Set(createUser, "_indicator", indicator.GetComponent<LoadingIndicator>());
    }

    /// <summary>
    /// Every name entry on these screens comes from here: one object with an Image, the InputField
    /// and an InputFieldValidator. Callers reach the validator with GetComponent on the returned
    /// field.
    /// </summary>
    static InputField NameInput(string name, Transform parent)
    {
        return UI(name, parent, typeof(Image), typeof(InputField), typeof(InputFieldValidator)).GetComponent<InputField>();
    }

    // The Social page (behind its level lock): a tabbed panel with team, top teams, chat and friends.
    static void BuildSocialPage(Transform social, PanelManager manager, TabPanelsContainer container)
    {
        // The details panel is built first because both the team tab and the friends tab take it.
        var details = BuildUserDetails(manager, container);
        // The set-username panel sits hidden under the manager, and CreateTeamPanel is handed it
        // in BuildLeague.
        var setUsername = UI("SetUsernamePanel", manager.transform, typeof(CanvasGroup), typeof(SetUsernamePanel)).GetComponent<SetUsernamePanel>();
        setUsername.gameObject.SetActive(false);
        var nameInput = NameInput("SetUsernameInput", setUsername.transform);
        Set(setUsername, "_input", nameInput);
        Set(setUsername, "_validator", nameInput.GetComponent<InputFieldValidator>());
        Set(setUsername, "_confirmButton", TextButton("SetUsernameButton", setUsername.transform, "OK"));
        MenuCall(TextButton("SetUsernameCloseButton", setUsername.transform, "X"), setUsername, "Pop");
        // The search results are a separate manager-level panel, built before the team tab that
        // needs it. BuildLeague wires its list to the team search input.
        var results = BuildFindResults(manager);

        // The tabbed panel is deactivated before any tab is added, so every tab script below stays
        // asleep until ShownAfterInjection turns it on.
        var content = UI("SocialContent", social, typeof(TabbedPanel));
        content.SetActive(false);
        // ShownAfterInjection sits on the social page's own object and switches content on in its
        // Start, once that object is first active.
        social.gameObject.AddComponent<ShownAfterInjection>().target = content;
        var tabs = content.GetComponent<TabbedPanel>();
        // Each tab button is labelled with its object name minus "TabButton", so
        // "TopTeamsTabButton" shows "TopTeams". Each call's page argument is built before the
        // lambda runs, so each page joins content just before its button.
        Func<string, Tab, TabButton> tab = (name, page) =>
        {
            var button = TextButton(name, content.transform, name.Replace("TabButton", ""));
            var tabButton = button.gameObject.AddComponent<TabButton>();
            tabButton.tab = page;
            return tabButton;
        };
        // The join frames look up their button at injection: they are shown from the start.
        var joinButton = UI("JoinTeamButtonFrame", social);
        TextButton("JoinTeamButton", joinButton.transform, "Join a team");
        joinButton.AddComponent<JoinTeamButtonFrame>();
        var locked = UI("JoinTeamLockedButtonFrame", social, typeof(CanvasGroup), typeof(Image), typeof(Button), typeof(JoinTeamLockedButtonFrame)).GetComponent<JoinTeamLockedButtonFrame>();
        locked._icon = UIImage("LockIcon", locked.transform).transform;
        // The required level is written once, at build time, from
        // lockSocialPanelConfig.unlockLevel. An unlockLevel of 5 shows "5", and a later change to
        // the config does not reach this label.
        locked._levelValue = Label("LevelValue", locked.transform, GameConfig.Instance.lockSocialPanelConfig.unlockLevel.ToString());
        locked._levelDescription = Label("LevelDescription", locked.transform, "");

        // The team tab's button becomes firstTabOpen. The other three tabs follow in order: top
        // teams, chat, friends.
        tabs.firstTabOpen = tab("TeamTabButton", BuildLeague(content.transform, setUsername, results, details));
        tab("TopTeamsTabButton", BuildTopTeams(content.transform));
        var chat = tab("ChatTabButton", BuildChat(content.transform));
        // The unread mark: its label makes it readable in `screen` while it is shown.
        var achtung = UIImage("ChatAchtung", chat.transform);
        Label("Label", achtung.transform, "new");
        // ChatAchtung goes on the chat tab button and is handed the mark, which is a child of that
        // same button.
        chat.gameObject.AddComponent<ChatAchtung>()._achtungImage = achtung;
        tab("FriendsTabButton", BuildFriends(content.transform, details));
    }

    // The team tab: the join lists, search and creation for a player without a team; the match and the members for one in a team.
    static Tab BuildLeague(Transform parent, SetUsernamePanel setUsername, FindResultsPanel results, UserDetailsPanel details)
    {
        // This view is the Tab returned to BuildSocialPage. It is deactivated before its parts are
        // added under it.
        var league = UI("LeagueView", parent, typeof(LeagueView)).GetComponent<LeagueView>();
        league.gameObject.SetActive(false);
        var outside = UI("NotInTeam", league.transform, typeof(ScrollRect), typeof(LeagueUserNotInTeam)).GetComponent<LeagueUserNotInTeam>();
        // LeagueView holds both variants under this one object: the not-in-team view here and the
        // in-team view further down.
        Set(league, "_userNotInTeamView", outside);
        // The friends' list is kept in a local because the Facebook button below needs its
        // GameObject as well as the list field.
        var friends = TeamList("FriendsTeams", outside.transform, TeamsSourceType.Friends);
        Set(outside, "_randomTeams", TeamList("RandomTeams", outside.transform, TeamsSourceType.Random));
        Set(outside, "_friendsTeams", friends);
        // SocialPanelConnectToFacebookButton is given the friends' teams list object through its
        // friends field.
        var facebook = TextButton("SocialConnectFacebookButton", outside.transform, "Connect Facebook").gameObject.AddComponent<SocialPanelConnectToFacebookButton>();
        facebook.friends = friends.gameObject;
        Set(outside, "_fbButton", facebook);

        var find = UI("FindTeam", outside.transform, typeof(FindTeamPanel)).GetComponent<FindTeamPanel>();
        var findInput = NameInput("FindTeamInput", find.transform);
        Set(find, "_teamName", findInput);
        Set(find, "_validator", findInput.GetComponent<InputFieldValidator>());
        Set(find, "_findButton", TextButton("FindTeamButton", find.transform, "Find"));
        // The find panel hands off to the shared results panel built under the manager, not to a
        // list inside this tab.
        Set(find, "_findResultPanel", results);
        Set(outside, "_findTeam", find);
        // The true argument is needed because the results panel was deactivated in
        // BuildFindResults; without it the inactive list would be skipped and null returned. The
        // found list reads the same input that the find panel uses.
        Set(results.GetComponentInChildren<TeamJoinScrollList>(true), "_teamName", findInput);

        var create = UI("CreateTeam", outside.transform, typeof(CreateTeamPanel)).GetComponent<CreateTeamPanel>();
        var teamName = NameInput("TeamNameInput", create.transform);
        Set(create, "_teamName", teamName);
        Set(create, "_validator", teamName.GetComponent<InputFieldValidator>());
        // The create button gets empty text. Its TextMeshProUGUI child is looked up including
        // inactive objects, since this tab is inactive, and handed over as _createButtonLabel.
        var createButton = TextButton("CreateTeamButton", create.transform, "");
        Set(create, "_createButton", createButton);
        Set(create, "_createButtonLabel", createButton.GetComponentInChildren<TextMeshProUGUI>(true));
        // The button makes the toggle clickable; the toggle flips on the click, as the engine's Toggle does.
        var toggle = UI("PrivateToggle", create.transform, typeof(Image), typeof(Toggle), typeof(Button));
        Label("Label", toggle.transform, "Private");
        Set(create, "_privateToggle", toggle.GetComponent<Toggle>());
        Set(create, "_setUsernamePanel", setUsername);
        Set(outside, "_createTeam", create);

        var inside = UI("InTeam", league.transform, typeof(LeagueUserInTeam));
        Set(league, "_userInTeamView", inside.GetComponent<LeagueUserInTeam>());
        // The match frames must be built before the member list, because GetComponentInChildren
        // below looks up the TeamMatchView made inside them.
        BuildMatchFrames(inside.transform);
        var members = UI("TeamMembers", inside.transform, typeof(VerticalLayoutGroup), typeof(TeamMemberList)).GetComponent<TeamMemberList>();
        members.details = details;
        // The true argument is required because the in-team view sits under the deactivated league
        // view. Without it, match would be null and ShowMatch would throw on the first two-team
        // result.
        members.match = inside.GetComponentInChildren<TeamMatchView>(true);
        return league;
    }

    // A list of teams to join; a tap on one joins it.
    static TeamJoinScrollList TeamList(string name, Transform parent, TeamsSourceType source)
    {
        var list = UI(name, parent, typeof(VerticalLayoutGroup), typeof(TeamJoinScrollList)).GetComponent<TeamJoinScrollList>();
        list.TeamsSource = source;
        // The indicator is named after the list, as in "RandomTeamsIndicator", and starts hidden.
        var indicator = UI(name + "Indicator", list.transform, typeof(LoadingIndicator));
        indicator.SetActive(false);
        Set(list, "_loadingIndicator", indicator.GetComponent<LoadingIndicator>());
        // The notes start hidden; the list shows the one that applies.
        foreach (var note in new[] { ("_noTeamsPanel", "None", "No teams"), ("_errorPanel", "Error", "Could not load the teams"), ("_moreTeamsPanel", "More", "More teams match") })
        {
            // Each tuple is field, name suffix and text. For "FriendsTeams" this makes
            // FriendsTeamsNone, FriendsTeamsError and FriendsTeamsMore, each handed over as a
            // Transform.
            var label = Label(name + note.Item2, list.transform, note.Item3);
            label.gameObject.SetActive(false);
            Set(list, note.Item1, label.transform);
        }
        // The row name is the list name with "Teams" turned into "Team": "RandomTeams" gives
        // "RandomTeam" and "FoundTeams" gives "FoundTeam". Replace changes every occurrence in the
        // name.
        var row = name.Replace("Teams", "Team");
        // What is stored is the TeamElement on the object the builder returns, not the GameObject.
        // The builder gives the row no parent.
        Set(list, "_elementPrefab", Engine.Prefab(() =>
        {
            // A row carries an Image, a Button and the TeamElement on one object, so the whole row
            // takes the tap.
            var element = UI(row, null, typeof(Image), typeof(Button), typeof(TeamElement)).GetComponent<TeamElement>();
            Set(element, "_teamName", UI("Name", element.transform, typeof(Text)).GetComponent<Text>());
            Set(element, "_leagueId", Label("League", element.transform, ""));
            Set(element, "_stars", Label("Stars", element.transform, ""));
            return element.gameObject;
        }).GetComponent<TeamElement>());
        return list;
    }

    static FindResultsPanel BuildFindResults(PanelManager manager)
    {
        // The results panel is a manager-level panel, deactivated at once, and its list reads the
        // SearchResults source.
        var results = UI("FindResultsPanel", manager.transform, typeof(CanvasGroup), typeof(FindResultsPanel)).GetComponent<FindResultsPanel>();
        results.gameObject.SetActive(false);
        Set(results, "_closeButton", TextButton("FindResultsCloseButton", results.transform, "X"));
        Set(results, "_teamList", TeamList("FoundTeams", results.transform, TeamsSourceType.SearchResults));
        return results;
    }

    // The running match: both teams with league, points and stars, the score bar, the time left, the award; or "starts soon".
    static void BuildMatchFrames(Transform parent)
    {
        var status = UI("MatchStatusFrame", parent, typeof(MatchStatusFrame));
        // mine runs true then false, so MyTeamFrame is built before OpponentTeamFrame, and
        // IsMyTeamFrame tells them apart.
        foreach (var mine in new[] { true, false })
        {
            var frame = UI(mine ? "MyTeamFrame" : "OpponentTeamFrame", status.transform, typeof(TeamStatusFrame)).GetComponent<TeamStatusFrame>();
            frame.IsMyTeamFrame = mine;
            frame._leagueIdText = Label("League", frame.transform, "");
            frame._teamNameText = Label("Name", frame.transform, "");
            frame._pointsText = Label("Points", frame.transform, "");
            var stars = UI("Stars", frame.transform);
            // Each team gets exactly five stars, each with an Active image child handed over as
            // _activeStarImage. StarsFrame is added to their parent only after all five exist.
            for (int i = 0; i < 5; i++)
            {
                var star = UI("Star" + i, stars.transform, typeof(StarElement)).GetComponent<StarElement>();
                star._activeStarImage = UI("Active", star.transform, typeof(Image));
            }
            frame._starsFrame = stars.AddComponent<StarsFrame>();
        }
        UI("TeamScoresSlider", status.transform, typeof(Slider), typeof(TeamScoresSlider));
        // The counter's text goes to Counter's _label, and MatchEndCounter is added to the same
        // object after that.
        var counter = UI("MatchEndCounter", status.transform, typeof(Counter));
        Set(counter.GetComponent<Counter>(), "_label", Label("Label", counter.transform, ""));
        counter.AddComponent<MatchEndCounter>();
        var award = UI("MatchAwardFrame", status.transform, typeof(MatchAwardFrame)).GetComponent<MatchAwardFrame>();
        award._coinsText = Label("Coins", award.transform, "");
        award._gemsText = Label("Gems", award.transform, "");
        var view = UI("TeamMatchView", status.transform, typeof(TeamMatchView)).GetComponent<TeamMatchView>();
        // Both arrays hold two entries, index 0 and 1 for the two teams. This matches the two-team
        // results that TeamMemberList passes to LoadView.
        Set(view, "_teamsName", new[] { UI("Name1", view.transform, typeof(Text)).GetComponent<Text>(), UI("Name2", view.transform, typeof(Text)).GetComponent<Text>() });
        Set(view, "_teamsScore", new[] { UI("Score1", view.transform, typeof(Text)).GetComponent<Text>(), UI("Score2", view.transform, typeof(Text)).GetComponent<Text>() });
        Set(view, "_slider", UI("Slider", view.transform, typeof(Slider)).GetComponent<Slider>());
        // The "starts soon" frame and the loading indicator are siblings of the status frame, not
        // its children, so hiding the status frame leaves them alone.
        Label("Label", UI("BattleStartsSoonFrame", parent, typeof(BattleStartsSoonFrame)).transform, "The next match starts soon");
        UI("MatchStatusLoadingIndicator", parent, typeof(MatchStatusLoadingIndicator)).SetActive(false);
    }

    // A member's stats, with promote/demote/kick by rank and, for the player, leaving the team.
    static UserDetailsPanel BuildUserDetails(PanelManager manager, TabPanelsContainer container)
    {
        var details = UI("UserDetailsPanel", manager.transform, typeof(CanvasGroup), typeof(UserDetailsPanel)).GetComponent<UserDetailsPanel>();
        details.gameObject.SetActive(false);
        details._tabPanels = container;
        var content = UI("Details", details.transform, typeof(CanvasGroup));
        // The inner Details object has its own CanvasGroup, separate from the panel's, and it is
        // handed over as _canvasGroup.
        Set(details, "_canvasGroup", content.GetComponent<CanvasGroup>());
        var labels = UI("Labels", content.transform);
        Set(details, "_labelsPanel", labels.transform);
        Set(details, "_userName", UI("Name", labels.transform, typeof(Text)).GetComponent<Text>());
        // Each stat name gives both the label's object name, first letter capitalised, and the
        // field name. For example, "totalPoints" makes a label "TotalPoints" wired to
        // "_totalPointsLabel".
        foreach (var field in new[] { "rank", "login", "totalPoints", "totalTeam", "matchPoints", "highScore", "accuracy", "perfectRatio" })
        {
            Set(details, "_" + field + "Label", Label(char.ToUpper(field[0]) + field.Substring(1), labels.transform, ""));
        }
        Set(details, "_icon", UI("RankIcon", labels.transform, typeof(Image), typeof(MemberTitleIcon)).GetComponent<MemberTitleIcon>());
        // Three button groups are made: leader, elder and owner. The leader and elder groups each
        // have their own Kick button, held in separate fields.
        var leader = UI("LeaderButtons", content.transform).transform;
        Set(details, "_leaderButtons", leader);
        Set(details, "_promoteButton", TextButton("PromoteButton", leader, "Promote"));
        Set(details, "_demoteButton", TextButton("DemoteButton", leader, "Demote"));
        Set(details, "_kickButtonLeader", TextButton("KickButton", leader, "Kick"));
        var elder = UI("ElderButtons", content.transform).transform;
        Set(details, "_elderButtons", elder);
        Set(details, "_kickButtonElder", TextButton("ElderKickButton", elder, "Kick"));
        var owner = UI("OwnerButtons", content.transform).transform;
        Set(details, "_ownerButtons", owner);
        // The leave button is wired here rather than through the panel. It pops the details panel
        // first, then asks the TeamManager to leave.
        TextButton("LeaveTeamButton", owner, "Leave team").onClick.AddListener(() =>
        {
            details.Pop();
            Manager<TeamManager>.Instance.LeaveTeam();
        });
        var indicator = UI("UserDetailsIndicator", details.transform, typeof(LoadingIndicator));
        indicator.SetActive(false);
        Set(details, "_loadingIndicator", indicator.GetComponent<LoadingIndicator>());
        // The error note is a Label's Transform placed directly under the panel, outside the
        // Details CanvasGroup.
        Set(details, "_errorPanel", Label("Error", details.transform, "Could not load the player").transform);
        Set(details, "_closeButton", TextButton("UserDetailsCloseButton", details.transform, "X"));
        return details;
    }

    static Tab BuildTopTeams(Transform parent)
    {
        var view = UI("TopTeamsView", parent, typeof(TopTeamsView)).GetComponent<TopTeamsView>();
        view.gameObject.SetActive(false);
        // The helper parents each list to the view, so the order of the calls below sets the
        // sibling order: TopTeamsList, Separator, NearTeamsList.
        Func<string, TopTeamsList> list = name =>
        {
            var teams = UI(name, view.transform, typeof(VerticalLayoutGroup), typeof(TopTeamsList)).GetComponent<TopTeamsList>();
            Set(teams, "_elementPrefab", Engine.Prefab(() =>
            {
                var element = UI("TopTeam", null, typeof(TopTeamsElement)).GetComponent<TopTeamsElement>();
                Set(element, "_teamName", UI("Name", element.transform, typeof(Text)).GetComponent<Text>());
                Set(element, "_place", Label("Place", element.transform, ""));
                Set(element, "_leagueId", Label("League", element.transform, ""));
                Set(element, "_stars", Label("Stars", element.transform, ""));
                Set(element, "_greenRow", UIImage("GreenRow", element.transform));
                return element.gameObject;
            }).GetComponent<TopTeamsElement>());
            return teams;
        };
        Set(view, "_topTeamsList", list("TopTeamsList"));
        Set(view, "_separator", UI("Separator", view.transform, typeof(Image)));
        Set(view, "_nearUserTeamList", list("NearTeamsList"));
        return view;
    }

    // The team chat: the messages (mine, others', system), their filters, the text entry and send.
    static Tab BuildChat(Transform parent)
    {
        var chat = UI("ChatPanel", parent, typeof(ChatPanel)).GetComponent<ChatPanel>();
        chat.gameObject.SetActive(false);
        // The messages list is the chat window itself: shown and hidden with it.
        var window = UI("ChatWindow", chat.transform, typeof(ScrollRect));
        Set(chat, "_chatWindow", window.transform);
        // The input and the send button sit inside the window, so they hide along with the
        // messages.
        Set(chat, "_inputField", UI("ChatInput", window.transform, typeof(Image), typeof(InputField)).GetComponent<InputField>());
        Set(chat, "_sendButton", TextButton("ChatSendButton", window.transform, "Send"));
        // The empty note and the indicator sit on the chat panel itself, outside the window.
        // Unlike the other indicators here, this one is not deactivated at build time.
        Set(chat, "_noMessages", Label("NoMessages", chat.transform, ""));
        Set(chat, "_loadingIndicator", UI("ChatIndicator", chat.transform, typeof(LoadingIndicator)).GetComponent<LoadingIndicator>());
        var list = window.AddComponent<ChatMessageList>();
        // Each filter makes a Toggle named "Hide…" wired to "_toggle…", so "SystemMessages" gives
        // HideSystemMessages and _toggleSystemMessages. The toggles sit outside the window.
        foreach (var filter in new[] { "SystemMessages", "MatchResultMessages", "UserMessages" })
        {
            Set(list, "_toggle" + filter, UI("Hide" + filter, chat.transform, typeof(Toggle)).GetComponent<Toggle>());
        }
        // Content is placed inside the window, since the list is on the window's own object.
        Set(list, "_content", UI("Content", list.transform, typeof(VerticalLayoutGroup)).transform);
        Set(list, "_elementPrefab", Engine.Prefab(() =>
        {
            // Each message row carries four templates: mine, others', system and match result.
            // Only the match-result template is deactivated when built.
            var element = UI("ChatMessage", null, typeof(ChatMessageElement)).GetComponent<ChatMessageElement>();
            var mine = UI("MyMessage", element.transform).transform;
            Set(element, "_myMsgTemplate", mine);
            Set(element, "_myTitleIco", UI("RankIcon", mine, typeof(Image), typeof(MemberTitleIcon)).GetComponent<MemberTitleIcon>());
            Set(element, "_myAuthor", UI("Author", mine, typeof(Text)).GetComponent<Text>());
            Set(element, "_myMessage", UI("Message", mine, typeof(Text)).GetComponent<Text>());
            Set(element, "_mySentAt", Label("SentAt", mine, ""));
            // The sending indicator and the not-sent image exist only in the MyMessage template.
            Set(element, "_loadingIndicator", UI("Sending", mine, typeof(LoadingIndicator)).GetComponent<LoadingIndicator>());
            Set(element, "_messageNotSentIndicator", UIImage("NotSent", mine));
            var other = UI("OtherMessage", element.transform).transform;
            Set(element, "_otherMsgTemplate", other);
            Set(element, "_titleIco", UI("RankIcon", other, typeof(Image), typeof(MemberTitleIcon)).GetComponent<MemberTitleIcon>());
            // Only others' messages have an avatar. Its image goes into UserAvatar's own _avatar
            // field before the avatar is handed to the row.
            var avatar = UI("Avatar", other, typeof(UserAvatar)).GetComponent<UserAvatar>();
            Set(avatar, "_avatar", UIImage("Image", avatar.transform));
            Set(element, "_avatar", avatar);
            Set(element, "_author", UI("Author", other, typeof(Text)).GetComponent<Text>());
            Set(element, "_message", UI("Message", other, typeof(Text)).GetComponent<Text>());
            Set(element, "_sentAt", Label("SentAt", other, ""));
            var system = UI("SystemMessage", element.transform).transform;
            Set(element, "_systemMsgTemplate", system);
            Set(element, "_systemMessage", UI("Message", system, typeof(Text)).GetComponent<Text>());
            Set(element, "_systemSentAt", Label("SentAt", system, ""));
            Set(element, "_icon", UIImage("Icon", system));
            var matchResult = UI("MatchResultMessage", element.transform);
            matchResult.SetActive(false);
            Set(element, "_matchResultMsgTemplate", matchResult.transform);
            return element.gameObject;
        }).GetComponent<ChatMessageElement>());
        Set(chat, "_messagesList", list);
        return chat;
    }

    // Friends' high scores (the player alone until Facebook is connected); a row's info button shows the friend.
    static Tab BuildFriends(Transform parent, UserDetailsPanel details)
    {
        // The friends tab is a SimpleTab, deactivated before its parts are added.
        var tab = UI("FriendsTab", parent, typeof(SimpleTab)).GetComponent<SimpleTab>();
        tab.gameObject.SetActive(false);
        var list = UI("FriendHighscoreList", tab.transform, typeof(ScrollRect), typeof(FriendHighscoreList)).GetComponent<FriendHighscoreList>();
        // The connect button sits in the tab beside the list, and the list is handed the button's
        // GameObject, not the component.
        Set(list, "_connectFb", TextButton("FriendsConnectFacebookButton", tab.transform, "Connect Facebook").gameObject.AddComponent<ConnectFacebookButton>().gameObject);
        Set(list, "_content", UI("Content", list.transform, typeof(VerticalLayoutGroup)).transform);
        Set(list, "_elementPrefab", Engine.Prefab(() =>
        {
            var element = UI("FriendRow", null, typeof(FriendHighscoreElement)).GetComponent<FriendHighscoreElement>();
            Set(element, "_userName", UI("Name", element.transform, typeof(Text)).GetComponent<Text>());
            Set(element, "_score", Label("Score", element.transform, ""));
            Set(element, "_placeNo", Label("Place", element.transform, ""));
            Set(element, "_avatar", UIImage("Avatar", element.transform));
            Set(element, "_greenRow", UIImage("GreenRow", element.transform));
            Set(element, "_frame", UIImage("Frame", element.transform));
            // Every row shares the one details panel made for the Social page.
            Set(element, "_userDetails", details);
            // The info button calls InfoClickFriend on the row by name, so that string must match
            // the method.
            MenuCall(TextButton("FriendInfoButton", element.transform, "i"), element, "InfoClickFriend");
            return element.gameObject;
        }).GetComponent<FriendHighscoreElement>());
        return tab;
    }

    // In the round: the friend to beat next on the HUD; on the result panel the friends' list (shown while online), its loading indicator and the connect button.
    static void BuildRoundFriends(PanelManager manager)
    {
        // The HUD and result panels are looked up by name under the manager, so both must already
        // exist with exactly these names before this runs.
        var hud = manager.transform.Find("GamePlayPanel");
        // FriendHighscore carries a CanvasGroup and gets the points label and avatar below. Unlike
        // the panels above, it is left active.
        var beat = UI("FriendHighscore", hud, typeof(CanvasGroup), typeof(FriendHighscore)).GetComponent<FriendHighscore>();
        Set(beat, "_friendHighScoreLabel", Label("Points", beat.transform, ""));
        Set(beat, "_friendHighScoreAvatar", UIImage("Avatar", beat.transform));

        var result = manager.transform.Find("EndlessResultPanel");
        // The list carries InternetDependentView and its HorizontalLayoutGroup on the same object.
        var list = UI("FacebookList", result, typeof(HorizontalLayoutGroup), typeof(FacebookList), typeof(InternetDependentView)).GetComponent<FacebookList>();
        Set(list, "_elementPrefab", Engine.Prefab(() =>
        {
            var element = UI("FacebookFriend", null, typeof(FacebookListElement)).GetComponent<FacebookListElement>();
            element._scoreText = Label("Score", element.transform, "");
            element._avatar = UIImage("Avatar", element.transform);
            // The avatar frame has two images, Me and Active, both handed to FacebookAvatarFrame.
            var frame = UI("Frame", element.transform, typeof(FacebookAvatarFrame)).GetComponent<FacebookAvatarFrame>();
            frame._meFrame = UI("Me", frame.transform, typeof(Image));
            frame._activeFrame = UI("Active", frame.transform, typeof(Image));
            // There is one badge object each for first, second, third and any other place, plus a
            // number text, all handed to FacebookAvatarPlaceNumber.
            var place = UI("Place", element.transform, typeof(FacebookAvatarPlaceNumber)).GetComponent<FacebookAvatarPlaceNumber>();
            place._firstPlaceBadge = UI("First", place.transform, typeof(Image));
            place._secondPlaceBadge = UI("Second", place.transform, typeof(Image));
            place._thirdPlaceBadge = UI("Third", place.transform, typeof(Image));
            place._noPlaceBadge = UI("Other", place.transform, typeof(Image));
            place._placeNoText = Label("Number", place.transform, "");
            return element.gameObject;
        }).GetComponent<FacebookListElement>());
        UI("FriendsListLoadingIndicator", result, typeof(FriendsListLoadingIndicator)).SetActive(false);
        TextButton("ResultConnectFacebookButton", result, "Connect Facebook").gameObject.AddComponent<FriendsListConnectToFacebookButton>();
    }

    // Shows a part whose scripts read injected services as they wake, once the scene is injected.
    class ShownAfterInjection : MonoBehaviour
    {
        /// <summary>
        /// This must be set before Start runs; left null, Start throws.
        /// </summary>
        public GameObject target;

        /// <summary>
        /// Start runs once, when this object is first active, so target is switched on only then
        /// and is never hidden again here.
        /// </summary>
        void Start()
        {
            target.SetActive(true);
        }
    }

    // The team's members, one button each ("Member" and the user id) opening the member's details;
    // and the match view with the current match's two teams.
    class TeamMemberList : MonoBehaviour
    {
        /// <summary>
        /// Both references are set by BuildLeague, and match is the TeamMatchView from the match
        /// frames.
        /// </summary>
        public UserDetailsPanel details;
        public TeamMatchView match;
        /// <summary>
        /// These are the member buttons this list made, kept so Rebuild can destroy them while
        /// other children are left alone.
        /// </summary>
        readonly List<GameObject> _rows = new List<GameObject>();

        void Start()
        {
            // It subscribes first, then draws the current team and the last known match result at
            // once, so the view does not wait for the next update.
            Manager<TeamManager>.Instance.TeamUpdated += Rebuild;
            Manager<MatchManager>.Instance.MatchResultsUpdated.Add(ShowMatch);
            Rebuild();
            ShowMatch(Manager<MatchManager>.Instance.LastMatchResultsUpdate);
        }

        void OnDestroy()
        {
            // Each manager is checked with HasInstance before unsubscribing, since either may
            // already be gone when this object is destroyed.
            if (TeamManager.HasInstance)
            {
                Manager<TeamManager>.Instance.TeamUpdated -= Rebuild;
            }
            if (MatchManager.HasInstance)
            {
                Manager<MatchManager>.Instance.MatchResultsUpdated.Remove(ShowMatch);
            }
        }

        void Rebuild()
        {
            // Rebuild starts from nothing: the old rows are destroyed and forgotten, then one row
            // per member is made again.
            _rows.ForEach(Destroy);
            _rows.Clear();
            var team = Manager<TeamManager>.Instance.UserTeam;
            // With no team, the loop runs over an empty array and the list stays empty.
            foreach (var member in team != null ? team.Scores : new Zalvevex.Http.UserPersonalScore[0])
            {
                // id is a fresh local on each pass, so each listener opens its own member. Member
                // 42 with role Leader gets a button "Member42" reading "#42 Leader" that calls
                // ShowUser(42).
                var id = member.UserId;
                var row = TextButton("Member" + id, transform, "#" + id + " " + member.Role);
                row.onClick.AddListener(() => details.ShowUser(id));
                _rows.Add(row.gameObject);
            }
        }

        void ShowMatch(Zalvevex.Http.CurrentMatchResult result)
        {
            // Only a result with exactly two teams reaches the view. Null, missing teams or any
            // other count leaves the last view in place.
            if (result != null && result.Teams != null && result.Teams.Length == 2)
            {
                match.LoadView(result.Teams);
            }
        }
    }
}
