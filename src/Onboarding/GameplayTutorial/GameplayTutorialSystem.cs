/*
 * Feature running the gameplay tutorial systems only while onboarding is in the GamePlay state.
 * The order matters: InitEventChainSystem creates the queue the others use, the systems that
 * enqueue come before FlushEventChainSystem, and the step is saved last.
 */
namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class GameplayTutorialSystem : InjectableFeature
    {
        private Contexts _contexts;

        public GameplayTutorialSystem(Contexts contexts, GameConfig config) : base("GameplayTutorialSystem")
        {
            _contexts = contexts;
            Add(new InitEventChainSystem(contexts));
            Add(new EnterGameplayTutorialSystem(contexts, config));
            Add(new SetNewTrickTutorialSystem(contexts));
            Add(new CompleteStepSystem(contexts, config));
            Add(new TriggerHappyAnimationSystem(contexts));
            Add(new UnlockTrickSystem(contexts, config));
            Add(new StepMessageSystem(contexts));
            Add(new CompleteGameplayTutorialSystem(contexts));
            Add(new RestartRoundSystem(contexts));
            Add(new FlushEventChainSystem(contexts));
            Add(new SaveGameplayTutorialStepSystem(contexts));
        }

        /// <summary>
        /// Only the per-frame Execute is gated; Initialize from the base still runs in any
        /// onboarding state.
        /// </summary>
        public override void Execute()
        {
            if (_contexts.meta.onboardingState.value != OnboardingState.GamePlay)
            {
                return;
            }

            base.Execute();
        }
    }
}
