/*
 * Gives the player temporary cash at the GiveCash step of the endless powerup tutorial and then
 * moves to the next step. The service's cash-state flag decides whether cash is granted. The
 * purchase handlers in WaitForPowerupPurchaseSystem clear that flag once the powerup is bought.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class GivePlayerCashForPowerupsSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public GivePlayerCashForPowerupsSystem(Contexts contexts)
            : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            // No cash is granted while the flag is already set.
            if (!_powerupTutorialService.GetPowerupTutorialCashState())
                _powerupTutorialService.AddTutorialCash();
            // This advances even when no cash was added, so the tutorial always leaves GiveCash
            // once this runs.
            _powerupTutorialService.AdvanceTutorialStep();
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
