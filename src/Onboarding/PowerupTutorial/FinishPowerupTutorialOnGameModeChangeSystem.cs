/*
 * Closes the powerup tutorial when the player leaves Endless. It runs only if onboarding is still
 * at Powerup and the step has reached the service's minimum finishing step. Otherwise the step is
 * left as it is.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class FinishPowerupTutorialOnGameModeChangeSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public FinishPowerupTutorialOnGameModeChangeSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (
                _contexts.meta.hasOnboardingState &&
                _contexts.meta.onboardingState.value == OnboardingState.Powerup &&
                (int) _powerupTutorialService.GetStep() >= (int) _powerupTutorialService.GetMinimumStepToFinish()
            )
                _powerupTutorialService.SetStep(PowerupTutorialStep.Done);
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Only a transition out of Endless counts. A replacement that keeps Endless as the
            // current state is ignored.
            return entity.gameState.previous == GameState.Endless && entity.gameState.current != GameState.Endless;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector
                (
                    MetaMatcher.GameState
                );
        }
    }
}
