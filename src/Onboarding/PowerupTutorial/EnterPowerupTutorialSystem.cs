/*
 * Starts the powerup tutorial. It watches game, onboarding and round state on the meta context.
 * The step is restarted only once the service reports endless mode with the powerup tutorial and
 * the round is Idle. The resulting step change drives every step-reacting system in this folder.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class EnterPowerupTutorialSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public EnterPowerupTutorialSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.AnyOf(MetaMatcher.GameState, MetaMatcher.OnboardingState,
                MetaMatcher.RoundState));
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // The filter passes an entity when any single state matches, so all conditions are
            // rechecked together here. A missing round state also stops the start.
            if (
                !_powerupTutorialService.IsEndlessModeAndPowerupTutorial() ||
                !_contexts.meta.hasRoundState ||
                _contexts.meta.roundState.value != RoundState.Idle
            ) return;

            // The reset followed by one advance leaves the step right after the reset value. Doing
            // both every time means an Idle round restarts the tutorial from its first real step.
            _powerupTutorialService.ResetTutorialStep();
            _powerupTutorialService.AdvanceTutorialStep();
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasGameState && entity.gameState.current == GameState.Endless ||
                   entity.hasOnboardingState && entity.onboardingState.value == OnboardingState.Powerup ||
                   entity.hasRoundState && entity.roundState.value == RoundState.Idle;
        }
    }
}
