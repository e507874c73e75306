/*
 * Top-level onboarding feature. It initializes the onboarding state, runs the per-topic tutorial
 * features, and adds the onboarding state save system last, after every tutorial that can change
 * the state.
 */
namespace Zalvevex
{
    public class OnboardingSystem : InjectableFeature
    {
        public OnboardingSystem(Contexts contexts, GameConfig config)
            : base("Onboarding System")
        {
            Add(new InitOnboardingStateSystem(contexts));
            Add(new Onboarding.GameplayTutorial.GameplayTutorialSystem(contexts, config));
            Add(new Onboarding.CollectExpTutorialSystem(contexts, config));
            Add(new Onboarding.StallTrickTutorialSystem(contexts, config));
            Add(new Onboarding.PowerupTutorialSystem(contexts, config));
            Add(new Onboarding.NewTrickTutorialSystem(contexts, config));
            Add(new SaveOnboardingStateSystem(contexts));
        }
    }
}
