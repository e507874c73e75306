/*
 * Bundles the main menu prompt and the completion check for the CollectExp onboarding step under
 * one named feature.
 */
using Zalvevex.Common;
using Zalvevex.Onboarding.CollectExp;

namespace Zalvevex.Onboarding
{
    public class CollectExpTutorialSystem : InjectableFeature
    {
        public CollectExpTutorialSystem(Contexts contexts, GameConfig config) : base("CollectExpTutorialSystem")
        {
            Add(new MainMenuMessageSystem(contexts));
            Add(new CompleteCollectExpTutorialSystem(contexts));
        }
    }
}
