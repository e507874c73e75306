/*
 * Advances the tutorial when the tutorial consumable is used at the PowerupEquipPointer step. It
 * hooks ConsumableManager.Consumed on initialize and unhooks it on teardown. The meta step
 * component is checked before it is read, so events that arrive before the tutorial starts do
 * nothing.
 */
using Entitas;
using Zalvevex.GUI;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class WaitForPowerupEquipSystem : IInitializeSystem, ITearDownSystem
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public WaitForPowerupEquipSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            ConsumableManager.Consumed += OnConsumableConsumed;
        }

        public void TearDown()
        {
            // The same method group is removed, so the handler added in Initialize is detached.
            ConsumableManager.Consumed -= OnConsumableConsumed;
        }

        private void OnConsumableConsumed(string id)
        {
            if (_powerupTutorialService.IsEndlessModeAndPowerupTutorial()
                && _contexts.meta.hasPowerupTutorialStep
                && _contexts.meta.powerupTutorialStep.step == PowerupTutorialStep.PowerupEquipPointer
                && id.Equals(_powerupTutorialService.GetConsumableId()))
                _powerupTutorialService.AdvanceTutorialStep();
        }
    }
}
