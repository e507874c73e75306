/*
 * Holds the logged-in user's team and related caches: the user's Team, the top-teams result,
 * friends' teams and a short-lived list of team proposals. User and cloud-sync updates clear the
 * team and either refetch it through TeamService or publish the teamless state. Team changes are
 * announced through TeamUpdated together with TeamHelperService.TeamStateUpdated. Responses
 * carrying CREATING_MATCHES toggle ServerBusyCreatingMatches, and team fetches retry while the
 * server reports it. Creating, leaving, privacy changes and member management show modal windows
 * around their requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using Zalvevex.Matches;
using Zenject;

namespace Zalvevex {
  public class TeamManager : Manager<TeamManager>, IGameRestart {
    public const string TEAM_CREATING_OK_CODE = "team_creating_ok";
    public const string TEAM_CREATING_ERROR_CODE = "team_creating_error";
    public const string OK_CODE = "Ok";
    public const string SERVER_ERROR_PREFIX_CODE = "server_error.";
    public const string GENERAL_SERVER_ERROR_CODE = "server_error.SERVER_ERROR";
    public const string TEAM_CREATING_IN_PROGRESS_CODE = "team_creating_in_progress";
    public const string TEAM_LEAVING_OK_CODE = "team_leaving_ok";
    public const string TEAM_LEAVING_IN_PROGRESS_CODE = "team_leaving_in_progress";
    public const string TEAM_LEAVING_ERROR_CODE = "team_leaving_error";
    public const string SETTINGS_SAVED = "settings_saved";
    public const string PLEASE_WAIT = "please_wait";
    /// <summary>
    /// This is the message the server returns while it is building matches; MatchManager checks for
    /// it too.
    /// </summary>
    public const string CREATING_MATCHES = "CREATING_MATCHES";

    public const int TopTeamsCount = 10;

    [Inject]
    private TeamHelperService _teamService;
    [Inject]
    private TeamsService _teamsService;

    private bool _cacheInitialized = false;
    private Team[] _teamProposalsCache;
    private DateTime _lastProposalsDownloadTime;
    /// <summary>
    /// Proposals downloaded within this window are served from memory. A call nine minutes after a
    /// download reuses it, while one at eleven minutes sends a new request.
    /// </summary>
    private static TimeSpan _teamProposalsCacheInterval = TimeSpan.FromMinutes(10);

    public List<Team> TeamsDataCache { get; private set; }

    /// <summary>
    /// These ids fall back to -1 without a team, which MatchManager treats as no known match.
    /// </summary>
    public long CurrentMatchId {
      get {
        return UserInTeam ? UserTeam.CurrentMatchId : -1;
      }
    }

    public long LastMatchId {
      get {
        return UserInTeam ? UserTeam.LastMatchId : -1;
      }
    }

    public long CurrentTeamId {
      get {
        return UserInTeam ? UserTeam.TeamId : -1;
      }
    }

    public bool UserInTeam {
      get {
        return UserTeam != null;
      }
    }

    public bool TeamInfoInitialized { get; private set; }

    public event Action TeamUpdated = () => { };
    public event Action TeamsCacheUpdated = () => { };
    public event Action<List<Team>> TopTeamsCacheUpdated = a => { };
    public bool CacheInitialized {
      get {
        return _cacheInitialized;
      }
    }

    public TopTeamsResult TopTeamsCache { get; private set; }
    public BetterEvent<bool> ServerBusyCreatingMatchesChanged = new BetterEvent<bool>();
    public bool ServerBusyCreatingMatches { get; private set; }

    public bool IsTeamAdmin {
      get {
        if (UserTeam == null)
          return false;
        return Manager<UserManager>.Instance.LoggedUser.UserId == UserTeam.Admin;
      }
    }

    private UserPersonalScore _myScore;
    public UserPersonalScore MyScore {
      get {
        // Looked up lazily from the team's scores. The UserTeam setter resets it, so the next read
        // searches the new team. A user absent from the scores yields null and is searched again
        // on each read.
        if (_myScore == null)
          _myScore = GetTeamMember(Manager<UserManager>.Instance.UserId);
        return _myScore;
      }
    }

    private Team _userTeam;
    public Team UserTeam {
      get {
        return _userTeam;
      }

      private set {
        _userTeam = value;
        _myScore = null;
      }
    }

    protected override void Initialize() {
      base.Initialize();
      Init();
    }

    public void Init() {
      Manager<UserManager>.Instance.UserUpdated += Instance_UserUpdated;
      CloudSaveManager.Synced += Instance_UserUpdated;
      Manager<FriendsManager>.Instance.FriendsUpdated += Instance_FriendsUpdated;
    }

    public void OnGameRestart() {
      CloudSaveManager.Synced -= Instance_UserUpdated;
      Manager<UserManager>.Instance.UserUpdated -= Instance_UserUpdated;
      Manager<FriendsManager>.Instance.FriendsUpdated -= Instance_FriendsUpdated;
    }

    /// <summary>
    /// Returns the first score entry with the given user id, or null when there is no team or no
    /// such entry.
    /// </summary>
    public UserPersonalScore GetTeamMember(long userId) {
      return UserTeam == null
          ? null
          : UserTeam.Scores.FirstOrDefault(
              x => x.UserId == userId
          );
    }

    /// <summary>
    /// A wait window stays open until the request returns. The response is the whole updated team,
    /// which replaces UserTeam.
    /// </summary>
    public void ChangeIsPrivate(bool value) {
      ModalManager.PushWindow().Show(
          ModalWindowParams.Default.SetContent(LocalizationManager.GetLocalizedText(PLEASE_WAIT)));

      Manager<TeamService>.Instance.SetIsPrivate(
          CurrentTeamId,
          value,
          (error, result) => {
            ModalManager.CloseCurrentModal();
            if (string.IsNullOrEmpty(error)) {
              UserTeam = result;
              TeamUpdated.Invoke();
              _teamService.TeamStateUpdated();
              ModalManager.PushWindow().Show(
                  ModalWindowParams.Default.SetContent(LocalizationManager.GetLocalizedText(SETTINGS_SAVED)));
            } else {
              ModalManager.PushWindow().Show(
                  ModalWindowParams.Default.SetContent(LocalizationManager.GetLocalizedText(GENERAL_SERVER_ERROR_CODE)));
            }
          }
      );
    }

    /// <summary>
    /// The team is cleared before anything else, so a user who left or switched teams does not keep
    /// the old one. With a team id, the events wait for getTeamCallback. Without one, they fire
    /// now, top teams are fetched globally and the info counts as initialized.
    /// </summary>
    private void Instance_UserUpdated() {
      UserTeam = null;
      if (Manager<UserManager>.Instance.IsLoggedIn && Manager<UserManager>.Instance.LoggedUser.TeamId > 0) {
        RefreshUserTeam();
      } else {
        TeamUpdated();
        _teamService.TeamStateUpdated();
        RefreshTopTeams();
        TeamInfoInitialized = true;
      }
    }

    private void Instance_FriendsUpdated() {
      if (!UserInTeam)
        RefreshFriendsTeams();
    }

    /// <summary>
    /// WaitForTeamUpdate lets MatchManager store the next results it fetches. When the user is not
    /// logged in or has no team id, no request is sent and TeamInfoInitialized stays false.
    /// </summary>
    public void RefreshUserTeam(bool onlyRefreshScores = false) {
      TeamInfoInitialized = false;
      Manager<MatchManager>.Instance.WaitForTeamUpdate();
      if (Manager<UserManager>.Instance.IsLoggedIn && Manager<UserManager>.Instance.LoggedUser.TeamId > 0)
        Manager<TeamService>.Instance.GetTeam(
            Manager<UserManager>.Instance.LoggedUser.TeamId,
            (err, res) => { getTeamCallback(err, res, onlyRefreshScores); }
        );
    }

    private void getTeamCallback(string error, Team result, bool onlyRefreshScores) {
      if (string.IsNullOrEmpty(error)) {
        // While matches are being created, the fetch is retried after 5 seconds as a full refresh,
        // even if only scores were asked for. The team is left as it was.
        if (result.Message == CREATING_MATCHES) {
          SetServerBusyCreatingMatches(true);
          Timer.InvokeDelayed(5f, () => {
            RefreshUserTeam();
          });
        } else {
          SetServerBusyCreatingMatches(false);
          UserTeam = result;
          if (!onlyRefreshScores)
            RefreshTopTeams();
        }
      } else if (error == ErrorCodes.ENTITY_NOT_EXISTS.ToString()) {
        // When the server reports the team no longer exists, the user record's team is cleared.
        // Other errors change nothing here but still reach the events below.
        Manager<UserManager>.Instance.TeamUserUpdate(null);
      }

      // Listeners are told only for full refreshes and not while the server is busy, yet
      // initialization is marked done on every path, including the retry path and errors.
      if (!ServerBusyCreatingMatches && !onlyRefreshScores) {
        TeamUpdated();
        _teamService.TeamStateUpdated();
      }
      TeamInfoInitialized = true;
    }

    private void getTopTeamsCallback(string error, TopTeamsResult result) {
      if (string.IsNullOrEmpty(error) && result != null) {
        if (result.Message == CREATING_MATCHES) {
          SetServerBusyCreatingMatches(true);
          return;
        }
        SetServerBusyCreatingMatches(false);
        TopTeamsCache = result;
        TopTeamsCacheUpdated(result.TopTeams);
      }
    }

    /// <summary>
    /// The progress window is opened with closing disabled and pause off until the leave request
    /// returns. The result window then gets the caller's buttons.
    /// </summary>
    public void LeaveTeam(params ButtonSetUp[] buttons) {
      string info = string.Format(LocalizationManager.GetLocalizedText(TEAM_LEAVING_IN_PROGRESS_CODE),
          Manager<UserManager>.Instance.LoggedUser.TeamName);
      ModalWindow modal = ModalManager.PushWindow();
      modal.Show(
          ModalWindowParams.Default.SetContent(info).SetPause(false).SetCloseEnable(false)
      );
      Manager<TeamService>.Instance.LeaveTeam(
          Manager<UserManager>.Instance.LoggedUser.TeamId,
          (error, user) => {
            if (string.IsNullOrEmpty(error)) {
              info = LocalizationManager.GetLocalizedText(TEAM_LEAVING_OK_CODE);
              Manager<ChatManager>.Instance.Clear();
              // UserTeam is cleared before RefreshTopTeams so the top-teams request goes out with
              // -1 instead of the old team id.
              UserTeam = null;
              Manager<ScoreBuffer>.Instance.Clear();
              RefreshTopTeams();
              TeamUpdated();
              _teamService.TeamStateUpdated();
              Manager<UserManager>.Instance.TeamUserUpdate(null);
              RefreshFriendsTeams();
              // Setting -1 keeps MatchManager from treating the next team's match as a change of
              // match.
              Manager<MatchManager>.Instance.MatchId = -1;
            } else {
              info = LocalizationManager.GetLocalizedText(TEAM_LEAVING_ERROR_CODE);
            }
            modal.ClosePanel();
            ModalManager.PushWindow().Show(
                ModalWindowParams.Default.SetContent(info).SetPause(false), buttons);
          }
      );
    }

    internal void PromotePlayer(long userId, Action<string, Team> callback) {
      Manager<TeamService>.Instance.PromoteUser(userId, UserSettingsChangedCallback(callback));
    }

    internal void DemotePlayer(long userId, Action<string, Team> callback) {
      Manager<TeamService>.Instance.DemoteUser(userId, UserSettingsChangedCallback(callback));
    }

    public void KickPlayer(long userId, Action<string, Team> callback) {
      Manager<TeamService>.Instance.KickPlayer(UserTeam.TeamId, userId, UserSettingsChangedCallback(callback));
    }

    /// <summary>
    /// Wraps the caller's handler so the team is replaced and listeners told after every promote,
    /// demote or kick; the result is stored only when the request succeeded.
    /// </summary>
    private RequestRunner.RequestFinishedHandler<Team> UserSettingsChangedCallback(Action<string, Team> callback) {
      // The caller's callback runs before UserTeam is replaced, so it still sees the previous
      // team.
      return (error, result) => {
        callback(error, result);
        if (string.IsNullOrEmpty(error))
          UserTeam = result;
        TeamUpdated();
        _teamService.TeamStateUpdated();
      };
    }

    /// <summary>
    /// Rebuilds the list from the friends cache, keeping one entry per team id (the first friend's
    /// copy); friends in teams 5, 5 and 8 give two entries. TeamsCacheUpdated fires even when the
    /// list ends up empty.
    /// </summary>
    public void RefreshFriendsTeams(Action callback = null) {
      TeamsDataCache = new List<Team>();

      List<long> ids = new List<long>();
      for (int i = 0; i < Manager<FriendsManager>.Instance.FriendsCache.Count; i++) {
        Team team = Manager<FriendsManager>.Instance.FriendsCache[i].Team;
        if (team != null && !ids.Contains(team.TeamId)) {
          TeamsDataCache.Add(team);
          ids.Add(team.TeamId);
        }
      }
      TeamsCacheUpdated();
    }

    public void RefreshTopTeams() {
      if (UserTeam != null)
        Manager<TeamService>.Instance.GetTopTeams(UserTeam.TeamId, TopTeamsCount, getTopTeamsCallback);
      else
        Manager<TeamService>.Instance.GetTopTeams(-1, TopTeamsCount, getTopTeamsCallback);
    }

    /// <summary>
    /// The request is sent before the progress window is pushed. CreateTeamCallback later closes
    /// whichever window is current, expected to be that one.
    /// </summary>
    public void CreateTeam(string name, string country, bool isPrivate, Action successCallback) {
      Manager<TeamService>.Instance.CreateTeam(
          name,
          "Poland",
          isPrivate,
          (err, result) => { CreateTeamCallback(err, result, successCallback); }
      );

      string info = LocalizationManager.GetLocalizedText(TEAM_CREATING_IN_PROGRESS_CODE);
      ModalManager.PushWindow().Show(
          ModalWindowParams.Default.SetContent(info));
    }

    /// <summary>
    /// The cache is refreshed only by successful requests. A failure passes its error to the
    /// callback and keeps the previous cache.
    /// </summary>
    public void GetTeamProposals(int count, RequestRunner.RequestFinishedHandler<Team[]> callback) {
      if (_teamProposalsCache != null && DateTime.Now - _lastProposalsDownloadTime < _teamProposalsCacheInterval) {
        callback(null, _teamProposalsCache);
        return;
      }
      Manager<TeamService>.Instance.GetTeamProposals(count,
          (error, result) => {
            if (string.IsNullOrEmpty(error)) {
              _teamProposalsCache = result;
              _lastProposalsDownloadTime = DateTime.Now;
            }
            callback(error, result);
          }
      );
    }

    /// <summary>
    /// Listeners hear only real changes; two busy responses in a row raise the event once.
    /// </summary>
    public void SetServerBusyCreatingMatches(bool value) {
      if (value != ServerBusyCreatingMatches) {
        ServerBusyCreatingMatches = value;
        ServerBusyCreatingMatchesChanged.Invoke(ServerBusyCreatingMatches);
      }
    }

    private void CreateTeamCallback(string error, Team result, Action successCallback) {
      if (string.IsNullOrEmpty(error)) {
        // The user record is updated and listeners are told before successCallback runs, so the
        // caller sees the new team.
        UserTeam = result;
        Manager<UserManager>.Instance.TeamUserUpdate(result);
        TeamUpdated();
        _teamService.TeamStateUpdated();
        successCallback();
        RefreshTopTeams();

        // The progress window is replaced by a confirmation naming the team, and closing it
        // reports the join to TeamsService.
        ModalManager.CloseCurrentModal();
        ModalManager.PushWindow()
            .Show(
                ModalWindowParams.Default
                    .SetContent(string.Format(LocalizationManager.GetLocalizedText(TEAM_CREATING_OK_CODE), result.Name))
                    .SetOnClose(_teamsService.TeamJoined),
                new ButtonSetUp(LocalizationManager.GetLocalizedText(OK_CODE))
            );
      } else {
        string info = LocalizationManager.GetLocalizedText(TEAM_CREATING_ERROR_CODE);
        // The message key is the prefix plus the raw code, so "NAME_TAKEN" looks up
        // "server_error.NAME_TAKEN". The raw code is also passed as the second argument.
        string errorMsg = LocalizationManager.GetLocalizedText(SERVER_ERROR_PREFIX_CODE + error, error);
        ModalManager.CloseCurrentModal();
        ModalManager.PushWindow().Show(
            ModalWindowParams.Default.SetContent(string.Format(info, errorMsg)),
            new ButtonSetUp(LocalizationManager.GetLocalizedText(OK_CODE))
        );
      }
    }
  }
}
