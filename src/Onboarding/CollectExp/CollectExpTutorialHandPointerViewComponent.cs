/*
 * Holds the hand pointer panel that MainMenuMessageSystem opens with the collect-exp prompt and
 * closes afterwards.
 */
using Entitas;
using Zalvevex.Onboarding;

namespace Zalvevex.Onboarding.CollectExp
{
    [Ui]
    public class CollectExpTutorialHandPointerViewComponent : IComponent
    {
        public IPanelView view;
    }
}
