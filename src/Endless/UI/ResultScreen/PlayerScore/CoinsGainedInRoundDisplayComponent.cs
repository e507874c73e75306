/*
 * UI component pointing at a display of the coins gained in the current round.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    [Ui]
    public class CoinsGainedInRoundDisplayComponent : Entitas.IComponent
    {
        public ICoinsGainedInRoundDisplay frame;
    }
}
