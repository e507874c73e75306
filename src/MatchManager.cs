/*
 * Tracks the user's current team match. When the team changes, it fetches match results from
 * TeamService, keeps the match and league ids in PersistentStorage, and schedules end-of-match
 * notifications plus a team refresh at match end. Results go out through MatchResultsUpdated. When
 * the stored match id differs from the one the server reports, it fetches the finished match,
 * pushes a match alert and raises MatchEnded. TeamManager drives it through TeamUpdated and
 * WaitForTeamUpdate, and LoadViewResultsScreen chains a connectivity check, a login and a score
 * upload before handing control back.
 */
#region

using System;
using System.Collections;
using Opencoding.CommandHandlerSystem;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using UnityEngine;
using Zenject;

#endregion

namespace Zalvevex {
  public class MatchManager : Manager<MatchManager>, IGameRestart {
    [Inject]
    private NotificationService _service;

    [Inject]
    private GameConfig _config;

    public const string MATCH_ID = "tbs.match.matchId";
    public const string LEAGUE_ID = "tbs.match.leagueId";

    public BetterEvent<CurrentMatchResult> MatchResultsUpdated = new BetterEvent<CurrentMatchResult>();
    public event Action MatchEnded = () => { };

    public CurrentMatchResult LastMatchResultsUpdate { get; private set; }

    /// <summary>
    /// Returns -1 when nothing is stored. -1 means no known match, and getMatchResultsCallback
    /// skips new-match detection for it.
    /// </summary>
    public long MatchId {
      get { return PersistentStorage.GetLong(MATCH_ID, -1); }
      set { PersistentStorage.SetLong(MATCH_ID, value); }
    }

    public int LeagueId {
      get { return PersistentStorage.GetInt(LEAGUE_ID); }
      set { PersistentStorage.SetInt(LEAGUE_ID, value); }
    }

    protected override void Initialize() {
      base.Initialize();
      Init();
    }

    /// <summary>
    /// If the team is already loaded, the handler runs at once instead of waiting for the next
    /// TeamUpdated. Registering command handlers exposes MatchAlertTest and MatchAlert as commands.
    /// </summary>
    public void Init() {
      Manager<TeamManager>.Instance.TeamUpdated += Instance_TeamUpdated;
      if (Manager<TeamManager>.Instance.TeamInfoInitialized)
        Instance_TeamUpdated();
      CommandHandlers.RegisterCommandHandlers(this);
    }

    public void OnGameRestart() {
      Manager<TeamManager>.Instance.TeamUpdated -= Instance_TeamUpdated;
    }

    /// <summary>
    /// Clearing the cached result lets the next getMatchResultsCallback store its result, because
    /// that callback only fills LastMatchResultsUpdate when it is null.
    /// </summary>
    public void WaitForTeamUpdate() {
      LastMatchResultsUpdate = null;
    }

    private void Instance_TeamUpdated() {
      // Without a team, listeners get an empty result so they can clear what they show, and no
      // request is made.
      if (!Manager<TeamManager>.Instance.UserInTeam) {
        var result = new CurrentMatchResult();
        LastMatchResultsUpdate = result;
        MatchResultsUpdated.Invoke(result);
        return;
      }
      GetMatchResults();
      InitLeagueId();
    }

    /// <summary>
    /// Zero is taken as unset; once a league id is set, this method does not overwrite it.
    /// </summary>
    private void InitLeagueId() {
      if (LeagueId == 0) {
        LeagueId = Manager<TeamManager>.Instance.UserTeam.LeagueId;
      }
    }

    public void GetMatchResults() {
      Manager<TeamService>.Instance.GetCurrentMatchResults(
          Manager<TeamManager>.Instance.CurrentMatchId,
          getMatchResultsCallback
      );
    }

    /// <summary>
    /// Errors are dropped without notice. While the server reports CREATING_MATCHES, only the busy
    /// flag is set and no event is raised.
    /// </summary>
    private void getMatchResultsCallback(string error, CurrentMatchResult result) {
      if (string.IsNullOrEmpty(error)) {
        if (result.Message == TeamManager.CREATING_MATCHES) {
          Manager<TeamManager>.Instance.SetServerBusyCreatingMatches(true);
          return;
        }
        if (LastMatchResultsUpdate == null)
          LastMatchResultsUpdate = result;
        // A new match is detected only when both ids are known. For example, a stored 41 and a
        // reported 42 fetch the finished match, while a stored -1 (after leaving a team) just
        // adopts the reported id.
        if (result.MatchId != -1 && MatchId != -1 && result.MatchId != MatchId) {
          NewMatch();
        }
        ResetCounter(result.SecondsToMatchEnd);
        MatchId = result.MatchId;
        if (MatchId > 0) {
          // The near-end notification fires earlyMatchEndTime hours before the end; an end at
          // 18:00 with 2 hours gives 16:00. The time computed from lateMatchEndTime is passed as
          // the third argument.
          _service.ScheduleNotification(result.MatchEndParsed, "Match");
          var earlyTime = TimeSpan.FromHours(_config.notificationConfig.earlyMatchEndTime);
          var lateTime = TimeSpan.FromHours(_config.notificationConfig.lateMatchEndTime);
          var early = result.MatchEndParsed.Subtract(earlyTime);
          var late = result.MatchEndParsed.Subtract(lateTime);
          _service.ScheduleNotification(early, "NearMatchEnd", late);
        }
        MatchResultsUpdated.Invoke(result);
      }
    }

    /// <summary>
    /// Cancelling first keeps at most one pending RefreshTeam, and a zero or negative time
    /// schedules none. Invoke finds the method by name, so renaming RefreshTeam stops the refresh
    /// without a compile error.
    /// </summary>
    private void ResetCounter(float seconds) {
      CancelInvoke("RefreshTeam");
      if (seconds > 0)
        Invoke("RefreshTeam", seconds);
    }

    private void RefreshTeam() {
      Manager<TeamManager>.Instance.RefreshUserTeam();
    }

    /// <summary>
    /// The archive request uses the team's last match id, while MatchId moves to the current one at
    /// once, before the archive callback arrives.
    /// </summary>
    private void NewMatch() {
      Manager<TeamService>.Instance.GetArchivedMatch(
          Manager<TeamManager>.Instance.LastMatchId,
          getArchivedMatchCallback
      );
      MatchId = Manager<TeamManager>.Instance.CurrentMatchId;
    }

    private void getArchivedMatchCallback(string error, Match result) {
      if (string.IsNullOrEmpty(error) && result != null) {
        if (result.Message == TeamManager.CREATING_MATCHES) {
          Manager<TeamManager>.Instance.SetServerBusyCreatingMatches(true);
          return;
        }

        Manager<TeamManager>.Instance.RefreshTopTeams();

        // The alert is shown only if the archived match holds records for both the user's team and
        // its opponent.
        if (result.MyTeamRecord(Manager<TeamManager>.Instance.UserTeam.Name) == null
            || result.OpponentRecord(Manager<TeamManager>.Instance.UserTeam.Name) == null)
          return;

        ShrekinhioAlertManager.Instance.PushAlert(
            new MatchAlert(
                Manager<UserManager>.Instance.LoggedUser.UserId,
                Manager<TeamManager>.Instance.UserTeam.Name,
                result
            )
        );

        MatchEnded();
      }
    }

    public void AddTeamScore(SecureInt score) {
      Manager<ScoreBuffer>.Instance.Push(score);
    }

    /// <summary>
    /// Called with no result, the last known one is republished. RefreshUserTeam clears
    /// LastMatchResultsUpdate through WaitForTeamUpdate, so the assignment below must follow it.
    /// The scores-only refresh skips TeamManager's TeamUpdated when the fetch succeeds.
    /// </summary>
    public void AddScoreCallback(CurrentMatchResult result = null) {
      if (result == null)
        result = LastMatchResultsUpdate;

      if (Manager<TeamManager>.Instance.UserInTeam) {
        Manager<TeamManager>.Instance.RefreshUserTeam(true);
        LastMatchResultsUpdate = result;
        MatchResultsUpdated.Invoke(result);
      }
    }

    [CommandHandler]
    public void MatchAlertTest() {
      bool isWin = true;
      int newStars = 4;
      int teamStars = 3;
      int oldRank = 12;
      int newRank = 13;
      int winningStreak = 3;

      this.MatchAlert(isWin, newStars, teamStars, oldRank, newRank, winningStreak);
    }


    [CommandHandler]
    public void MatchAlert(bool isWin, int newStars, int oldStars, int oldRank, int newRank, int winningStreak = 1) {
      var match = new Match {
          WinnerName = isWin ? Manager<TeamManager>.Instance.UserTeam.Name : "RandomTeam",
          Teams = new[] {
              new TeamRecord {
                  NewRank = newRank,
                  NewStars = newStars,
                  OldStars = oldStars,
                  OldRank = oldRank,
                  Score = 345873,
                  NewMaxStars = 3,
                  OldMaxStars = 3,
                  TeamName = Manager<TeamManager>.Instance.UserTeam.Name,
                  WinningStrike = winningStreak
              },
              new TeamRecord {
                  NewRank = newRank,
                  NewStars = newStars,
                  OldStars = oldStars,
                  OldRank = oldRank,
                  Score = 5466,
                  NewMaxStars = 4,
                  OldMaxStars = 4,
                  TeamName = "RandomTeam",
                  WinningStrike = 0
              }
          }
      };

      ShrekinhioAlertManager.Instance.PushAlert(
          new MatchAlert(
              Manager<UserManager>.Instance.LoggedUser.UserId,
              Manager<TeamManager>.Instance.UserTeam.Name,
              match
          )
      );
    }

    public void MatchResultsCoroutine(SecureInt score, Action callback) {
      StartCoroutine(LoadViewResultsScreen(score, callback));
    }

    /// <summary>
    /// The first yield delays the work by one frame. A zero score calls back at once; otherwise the
    /// cached result is cleared and the connectivity check, login and score upload are passed to
    /// AsyncHelper.Series in that order.
    /// </summary>
    public IEnumerator LoadViewResultsScreen(SecureInt score, Action callback) {
      yield return null;

      if (score != 0) {
        WaitForTeamUpdate();
        AsyncHelper.Series(
            new AsyncHelper.AsyncFunction[] {
                done => CheckInternet(done),
                done => LoginIfNeeded(done),
                done => SendScore(score, done)
            },
            operationSuccess => { callback(); }
        );
      } else {
        callback();
      }
    }

    private IEnumerator LoginIfNeeded(Action<bool> callback) {
      yield return null;
      if (Manager<UserManager>.Instance.IsLoggedIn) {
        callback(true);
      } else {
        Manager<UserManager>.Instance.Login(callback);
      }
    }

    private IEnumerator SendScore(SecureInt score, Action<bool> callback) {
      yield return null;
      if (score == 0) {
        callback(true);
      } else {
        Manager<ScoreBuffer>.Instance.Push(score, () => callback(Manager<ScoreBuffer>.Instance.IsBusy));
      }
    }

    private IEnumerator CheckInternet(Action<bool> callback) {
      yield return null;
      callback(Manager<NetworkManager>.Instance.HasNetworkConnection);
    }
  }
}
