/*
 * Lets players who already hold the tutorial powerup skip buying it. When the meta tutorial step
 * reaches GiveCash in the endless powerup tutorial, a consumable count above zero jumps the step
 * to EquipMessage. GivePlayerCashForPowerupsSystem reacts to the same step, so the final step
 * depends on the order the two systems run.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class CheckIfPlayerAlreadyOwnPowerupSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public CheckIfPlayerAlreadyOwnPowerupSystem(Contexts contexts)
            : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            // ItemCount counts owned items, unlike the level check in the equip-skip system. A
            // count of 1 is already enough to skip.
            if (ConsumableManager.ItemCount(_powerupTutorialService.GetConsumableId()) > 0)
                _powerupTutorialService.SetStep(PowerupTutorialStep.EquipMessage);
            
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.powerupTutorialStep.step == PowerupTutorialStep.GiveCash;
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
