/*
 * UI component pointing at a label that shows whether the round set a highscore.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    [Ui]
    public class BestScoreDisplayComponent : Entitas.IComponent
    {
        public IBestScoreDisplay label;
    }
}
