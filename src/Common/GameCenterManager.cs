/*
 * Keeps the ids of completed achievements as a string list in PersistentStorage and forwards
 * achievements and scores to the social manager. That manager is the AndroidGameCenterManager on
 * the same object, added when absent and set up in Initialize, which Manager's Awake runs before
 * other calls can use it. Live reports go out only while the user is authenticated; the sync
 * methods report the stored state again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Reports achievements and scores to the platform's game service. Completed achievements
    /// are kept in storage and reported again on every sync, so ones earned while signed out are
    /// not lost.
    /// </summary>
    public class GameCenterManager : Manager<GameCenterManager>
    {
        const string CompletedAchievementsKey = "tbs.achievements.completed";

        public AchievementConfig achievementConfig;

        ISocialManager _socialManager;

        protected override void Initialize()
        {
            base.Initialize();

            if (achievementConfig == null)
            {
                // With no config assigned in the inspector, the asset named AchievementConfig is
                // loaded from Resources.
                achievementConfig = Resources.Load<AchievementConfig>("AchievementConfig");
            }

            var androidManager = GetComponent<AndroidGameCenterManager>();
            if (androidManager == null)
            {
                androidManager = gameObject.AddComponent<AndroidGameCenterManager>();
            }
            androidManager.Initialize();
            _socialManager = androidManager;
        }

        public void Authenticate()
        {
            _socialManager.Authenticate();
        }

        public void CompleteAchievement(string achievementId)
        {
            var completed = CompletedAchievements();
            // An id already in the list is not added again, so storage is written only when the
            // list grows.
            if (!completed.Contains(achievementId))
            {
                completed.Add(achievementId);
                PersistentStorage.SetStringList(CompletedAchievementsKey, completed);
            }

            if (_socialManager.IsUserAuthenticated())
            {
                ReportAchievement(achievementId);
            }
        }

        public void ReportScore(long score, string scoreId)
        {
            if (_socialManager.IsUserAuthenticated())
            {
                _socialManager.ReportScore(score, scoreId);
            }
        }

        public void DefaultAchievementSync()
        {
            // No authentication check here: every stored id is passed on, and only ids without a
            // platform id are dropped.
            foreach (var achievementId in CompletedAchievements())
            {
                ReportAchievement(achievementId);
            }
        }

        /// <summary>
        /// Reports the local high score, which may have been beaten while signed out.
        /// </summary>
        public void DefaultLeaderboardsSync()
        {
            if (UserManager.HasInstance)
            {
                ReportScore(UserManager.Instance.HighScore.Value, GameCenterController.BEST_SCORE_LEADERBOARD);
            }
        }

        void ReportAchievement(string achievementId)
        {
            // Ids missing from the config are not reported.
            var platformId = achievementConfig.GetPlatformDependentId(achievementId);
            if (platformId != null)
            {
                _socialManager.CompleteAchievement(platformId);
            }
        }

        List<string> CompletedAchievements()
        {
            // GetStringList gives null for a missing, empty or unreadable list; a new empty list
            // replaces it, so callers can add to the result.
            return PersistentStorage.GetStringList(CompletedAchievementsKey) ?? new List<string>();
        }
    }
}
