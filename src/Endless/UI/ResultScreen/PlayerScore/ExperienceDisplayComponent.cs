/*
 * UI component pointing at a display of the experience gained in a round.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    [Ui]
    public class ExperienceDisplayComponent : Entitas.IComponent
    {
        public IExperienceDisplay frame;
    }
}
