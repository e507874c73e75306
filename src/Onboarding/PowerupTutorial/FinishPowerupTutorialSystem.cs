/*
 * Completes the powerup stage of onboarding. When the meta tutorial step becomes Done during the
 * endless powerup tutorial, it asks OnboardingService to advance the onboarding state. Done can be
 * set directly by the skip and game-mode systems or reached by advancing through the steps.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class FinishPowerupTutorialSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        [Inject]
        private readonly OnboardingService _onboardingService;

        private readonly Contexts _contexts;

        public FinishPowerupTutorialSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Done set outside endless mode or outside the powerup tutorial does not advance
            // onboarding here.
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            _onboardingService.AdvanceOnboardingState();
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.powerupTutorialStep.step == PowerupTutorialStep.Done;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector
                (
                    MetaMatcher.PowerupTutorialStep
                );
        }
    }
}
