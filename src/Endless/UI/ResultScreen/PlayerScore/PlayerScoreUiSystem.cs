/*
 * Feature that groups the Endless result screen's coin, experience and best-score label refresh
 * systems.
 */
using Entitas;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public class PlayerScoreUiSystem : InjectableFeature
    {
        public PlayerScoreUiSystem(Contexts contexts) : base("PlayerScoreUi")
        {
            Add(new RefreshCoinsLabelSystem(contexts));
            Add(new RefreshExperienceLabelSystem(contexts));
            Add(new RefreshBestScoreLabelSystem(contexts));
        }
    }
}
