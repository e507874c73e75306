/*
 * Advances the endless powerup tutorial when a round finishes while the tutorial is at
 * WaitForRoundEnd. Round-state changes at any other step do nothing.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class WaitForRoundEndSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public WaitForRoundEndSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;
            // GetStep is read from the service, so both this check and the mode check must pass
            // before the step moves.
            if (_powerupTutorialService.GetStep() != PowerupTutorialStep.WaitForRoundEnd)
                return;

            _powerupTutorialService.AdvanceTutorialStep();
        }

        protected override bool Filter(MetaEntity entity)
        {
            // This passes on every change to Finished, and the step check in Execute makes it act
            // only once.
            return entity.roundState.value == RoundState.Finished;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector
                (
                    MetaMatcher.RoundState
                );
        }
    }
}
