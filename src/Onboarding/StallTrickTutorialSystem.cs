/*
 * Feature for the stall-trick tutorial: a system reacting to game and onboarding state, then a
 * system that advances onboarding when the new-trick tutorial is removed.
 */
using Zenject;
using Zalvevex.Onboarding.StallTrickTutorial;

namespace Zalvevex.Onboarding
{
    public class StallTrickTutorialSystem : InjectableFeature
    {
        public StallTrickTutorialSystem(Contexts contexts, GameConfig config) : base("StallTrickTutorial")
        {
            Add(new ShowMessageSystem(contexts));
            Add(new CompleteStallTrickTutorialSystem(contexts));
        }
    }
}
