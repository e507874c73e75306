/*
 * Runs the Endless result screen systems in this order: raise the refresh flag, refresh the
 * frames, award doubled coins, update the score labels, update internet-dependent views, and
 * finally lower the flag, so every system before the last one sees it set.
 */
using Entitas;
using Zalvevex.Endless.UI.ResultScreen.PlayerScore;
using Zenject;

namespace Zalvevex.Endless.UI.ResultScreen
{
    public class EndlessResultScreenSystem : InjectableFeature
    {
        public EndlessResultScreenSystem(Contexts contexts)
            : base("EndlessResultScreen")
        {
            Add(new SetOpenPanelsFlagSystem(contexts));
            Add(new OpenResultPanelSystem(contexts));
            Add(new AwardDoubledSCAfterEndlessRoundSystem(contexts));
            Add(new PlayerScoreUiSystem(contexts));
            Add(new HideIfNoInternetSystem(contexts));
            Add(new ConsumeSetOpenPanelsFlagSystem(contexts));
        }
    }
}
