/*
 * Connects the game's social layer to Google Play Games through Unity's Social API. Initialize
 * configures Play Games with saved games enabled and activates it, only once per instance, so it
 * must run before the Social calls that follow. Authenticate starts a Play Games sign-in with its
 * silent flag off, and the result arrives in ProcessAuthentication. On success that records a
 * Google sign-up in analytics, has GameCenterManager run its default achievement and leaderboard
 * sync, and raises OnAuthenticated; on failure it raises OnAuthFailed. Progress and score reports
 * pass the given ids straight to Social and ignore the success result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.Analytics.Experimental;

namespace Zalvevex.Common {
	public class AndroidGameCenterManager : MonoBehaviour, ISocialManager {
		private bool initialized;

		/// <summary>
		/// Both events start with an empty delegate, so they can be raised with no subscribers
		/// without a null check.
		/// </summary>
		public static event System.Action OnAuthenticated = delegate() { };
		public static event System.Action OnAuthFailed = delegate() { };

		public void CompleteAchievement(string achievementId) {
			// Progress 100 marks the achievement complete; the id is used as given, so callers
			// must pass the platform id, not the config id.
			Social.ReportProgress(achievementId, 100, delegate (bool success) {
			});
		}

		public void Authenticate() {
			PlayGamesPlatform.Instance.Authenticate (ProcessAuthentication, false);
		}

		private void ProcessAuthentication(bool success) {
			if (success) {
				Manager<NewUnityAnalyticsManager>.Instance.SignUp(AuthorizationNetwork.Google);

				SyncAchievements(Manager<GameCenterManager>.Instance);
				SyncLeaderBoards(Manager<GameCenterManager>.Instance);
				OnAuthenticated();
			} else {
				OnAuthFailed();
			}
		}

		public bool IsUserAuthenticated() {
			if (Social.localUser.authenticated)
				return true;
			else
				return false;
		}

		public void ShowAchievementsWindow() {
			// Authentication finishes through a callback, so the second check below finds out
			// whether the user is signed in by now; if not, no window opens on this call.
			if (!IsUserAuthenticated())
				Authenticate();

			if (IsUserAuthenticated()) {
				Social.ShowAchievementsUI();
			}
		}

		public void ShowLeaderboardWindow() {
			if (!IsUserAuthenticated())
				Authenticate();
			
			if (IsUserAuthenticated()) {
				Social.ShowLeaderboardUI();
			}
		}

		private void ProcessLoadedAchievements(IAchievement[] achievements) {
			Social.ShowAchievementsUI();
		}

		public void ReportScore(long score, string scoreId) {
			Social.ReportScore (score, scoreId, delegate (bool success) {
			});
		}

		public void GetAllAchievements(System.Action<IAchievement[]> callback) {
			Social.LoadAchievements (callback);
		}

		//used for EDITOR TEST purposes
		public void ResetAchievements() {
			// Sets every achievement in the config back to progress 0, turning each config id into
			// its platform id first.
			var achievementX = Manager<GameCenterManager>.Instance.achievementConfig.achievements;
			foreach (var achDef in achievementX) {
				var achId = Manager<GameCenterManager>.Instance.achievementConfig.GetPlatformDependentId (achDef.id);
				Social.ReportProgress (achId, 0, delegate (bool success) {
				});
			}
		}

		public void Initialize() {
			if (initialized)
				return;

			// Play Games debug logging is on only in debug builds.
			PlayGamesPlatform.DebugLogEnabled = UnityEngine.Debug.isDebugBuild;

			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.EnableSavedGames()
				.Build();

			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.Activate();
			// Set last, so a failed setup above leaves the flag false and a later call tries
			// again.
			initialized = true;
		}

		public void SyncAchievements(GameCenterManager gameCenterManager) {
			gameCenterManager.DefaultAchievementSync();
		}

		public void SyncLeaderBoards(GameCenterManager gameCenterManager) {
			gameCenterManager.DefaultLeaderboardsSync();
		}
	}
}
