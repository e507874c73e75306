/*
 * Moves the tutorial past PowerupClickPointer when the booster purchase popup opens for the
 * tutorial consumable. It subscribes to the popup manager's Showed signal on initialize and
 * unsubscribes on teardown. Popups for other ids, or shown at other steps, are ignored.
 */
using Entitas;
using Zalvevex.GUI;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class WaitForPowerupClickSystem : IInitializeSystem, ITearDownSystem
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public WaitForPowerupClickSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            PurchaseBoosterPopupManager.Showed.Add(OnPurchaseBoosterPopupShowed);
        }

        public void TearDown()
        {
            // Removing the handler stops the static manager from calling into a system that has
            // been torn down.
            PurchaseBoosterPopupManager.Showed.Remove(OnPurchaseBoosterPopupShowed);
        }

        private void OnPurchaseBoosterPopupShowed(string id)
        {
            if (_powerupTutorialService.IsEndlessModeAndPowerupTutorial() &&
                _powerupTutorialService.GetStep() == PowerupTutorialStep.PowerupClickPointer &&
                id.Equals(_powerupTutorialService.GetConsumableId()))
                _powerupTutorialService.AdvanceTutorialStep();
        }
    }
}
