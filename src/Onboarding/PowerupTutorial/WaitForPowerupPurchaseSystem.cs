/*
 * Reacts to the player buying or dismissing the tutorial powerup in the booster popup. It listens
 * to ConsumableManager.Added and the popup manager's Hide signal between initialize and teardown.
 * A purchase of the tutorial consumable clears the cash-state flag and advances the step. Closing
 * the popup at the buy step falls back to the click step.
 */
using Entitas;
using Zalvevex.GUI;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class WaitForPowerupPurchaseSystem : IInitializeSystem, ITearDownSystem
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public WaitForPowerupPurchaseSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            ConsumableManager.Added += OnConsumablePurchase;
            PurchaseBoosterPopupManager.Hide.Add(OnPurchaseModalHide);
        }

        public void TearDown()
        {
            ConsumableManager.Added -= OnConsumablePurchase;
            PurchaseBoosterPopupManager.Hide.Remove(OnPurchaseModalHide);
        }

        private void OnPurchaseModalHide()
        {
            // Falling back to PowerupClickPointer hands control to WaitForPowerupClickSystem,
            // which advances again when the popup is shown for the tutorial consumable.
            if (_powerupTutorialService.IsEndlessModeAndPowerupTutorial()
                && _contexts.meta.hasPowerupTutorialStep
                && _contexts.meta.powerupTutorialStep.step == PowerupTutorialStep.PowerupBuyPointer)
                _powerupTutorialService.SetStep(PowerupTutorialStep.PowerupClickPointer);
        }

        private void OnConsumablePurchase(string id)
        {
            if (_powerupTutorialService.IsEndlessModeAndPowerupTutorial()
                && _contexts.meta.hasPowerupTutorialStep
                && id.Equals(_powerupTutorialService.GetConsumableId()))
            {
                if (_contexts.meta.powerupTutorialStep.step == PowerupTutorialStep.PowerupBuyPointer)
                {
                    // Clearing the flag before advancing keeps the removal systems from taking
                    // back cash that was spent on the powerup.
                    _powerupTutorialService.SetPowerupTutorialCashState(false);
                    _powerupTutorialService.AdvanceTutorialStep();
                }
                else if (_contexts.meta.powerupTutorialStep.step == PowerupTutorialStep.PowerupClickPointer)
                {
                    // A purchase made while still at the click step still counts.
                    _powerupTutorialService.SetPowerupTutorialCashState(false); 
                    _powerupTutorialService.AdvanceTutorialStep();
                    // Advancing twice skips one extra step: from PowerupClickPointer, the step
                    // moves two places on. Reactive systems read the step only when they next
                    // execute, so they act on the final step, not the skipped one.
                    _powerupTutorialService.AdvanceTutorialStep();
                }
            }
        }
    }
}
