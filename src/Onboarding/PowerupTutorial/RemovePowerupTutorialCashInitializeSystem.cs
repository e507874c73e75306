using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    // Needed inializ system because some other system 
    // still needs cash after player restarts the game at the middle of the tutorial
    public class RemovePowerupTutorialCashInitializeSystem : IInitializeSystem
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public RemovePowerupTutorialCashInitializeSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            // The cash is removed only if the saved state says it was granted and the player is
            // still in the Powerup onboarding. This stops the temporary cash from surviving a
            // restart.
            if (
                _powerupTutorialService.LoadPowerupTutorialCashState() &&
                _contexts.meta.hasOnboardingState && _contexts.meta.onboardingState.value == OnboardingState.Powerup
            )
                _powerupTutorialService.RemoveTutorialCash();
        }
    }
}
