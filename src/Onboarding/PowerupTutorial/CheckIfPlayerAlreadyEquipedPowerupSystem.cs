/*
 * Skips the powerup tutorial for players who already have the powerup upgraded. It reacts to the
 * meta tutorial step reaching InitialMessage. In endless mode with the powerup tutorial active, it
 * jumps straight to Done when the tutorial consumable's level is above zero.
 * ShowInitialMessageSystem reacts to the same step, so the initial message may still be queued.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class CheckIfPlayerAlreadyEquipedPowerupSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public CheckIfPlayerAlreadyEquipedPowerupSystem(Contexts contexts)
            : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            // A level of 1 or more counts as equipped. Setting Done hands off to
            // FinishPowerupTutorialSystem, which advances the onboarding state.
            if (ConsumableManager.GetItemById(_powerupTutorialService.GetConsumableId()).Level > 0)
                _powerupTutorialService.SetStep(PowerupTutorialStep.Done);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.powerupTutorialStep.step == PowerupTutorialStep.InitialMessage;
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
