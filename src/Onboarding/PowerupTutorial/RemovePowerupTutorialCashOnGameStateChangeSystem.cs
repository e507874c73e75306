/*
 * Takes back temporary tutorial cash when the player leaves Endless in the middle of the powerup
 * tutorial. This runs only while onboarding is at Powerup, the step is not Done, and the service's
 * cash-state flag is still set. The purchase handlers clear that flag, so cash spent on the
 * powerup is not removed again.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    // If user exit from game within endless in tutorial, we must give him back his real cash
    public class RemovePowerupTutorialCashOnGameStateChangeSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public RemovePowerupTutorialCashOnGameStateChangeSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (_contexts.meta.hasOnboardingState && _contexts.meta.onboardingState.value == OnboardingState.Powerup)
            {
                // A finished tutorial keeps its cash. Only an abandoned one is taken back.
                if (_powerupTutorialService.GetStep() == PowerupTutorialStep.Done)
                    return;

                if (_powerupTutorialService.GetPowerupTutorialCashState())
                    _powerupTutorialService.RemoveTutorialCash();
            }
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Only the previous value is checked, so a replacement that keeps Endless as current
            // also passes.
            return entity.gameState.previous == GameState.Endless;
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
