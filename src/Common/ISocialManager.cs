/*
 * Social platform contract covering achievements, leaderboard scores, authentication and their
 * windows. Scores are long values paired with a string leaderboard id, and both sync methods take
 * a GameCenterManager.
 */
namespace Zalvevex.Common
{
    public interface ISocialManager
    {
        void CompleteAchievement(string achievementId);
        void ReportScore(long score, string scoreId);
        void Authenticate();
        bool IsUserAuthenticated();
        void ShowAchievementsWindow();
        void ShowLeaderboardWindow();
        void ResetAchievements();
        void SyncAchievements(GameCenterManager gameCenterController);
        void SyncLeaderBoards(GameCenterManager gameCenterController);
    }
}
