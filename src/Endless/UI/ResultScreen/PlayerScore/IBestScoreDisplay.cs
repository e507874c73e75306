/*
 * Result screen best score display, refreshed with a flag saying whether it is a highscore.
 */
namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public interface IBestScoreDisplay
    {
        void Refresh(bool isHighscore);
    }
}
