/*
 * Feature that runs the powerup tutorial systems in the order they are added, but only while
 * onboarding is in the Powerup state. Only Execute is gated, so initialize systems still run.
 * Reactive children that are skipped keep their collected entities until the feature next
 * executes.
 */
using Zenject;
using Zalvevex.Onboarding.PowerupTutorial;

namespace Zalvevex.Onboarding
{
    public class PowerupTutorialSystem : InjectableFeature
    {
        Contexts _contexts;

        public PowerupTutorialSystem(Contexts contexts, GameConfig config) : base("PowerupTutorialSystem")
        {
            _contexts = contexts;

            Add(new RemovePowerupTutorialCashInitializeSystem(contexts));
            Add(new FinishPowerupTutorialOnGameModeChangeSystem(contexts));
            Add(new RemovePowerupTutorialCashOnGameStateChangeSystem(contexts));
            Add(new EnterPowerupTutorialSystem(contexts));
            Add(new OpenClosePowerupStepWindowSystem(contexts));
            Add(new CheckIfPlayerAlreadyEquipedPowerupSystem(contexts));
            Add(new ShowInitialMessageSystem(contexts));
            Add(new CheckIfPlayerAlreadyOwnPowerupSystem(contexts));
            Add(new GivePlayerCashForPowerupsSystem(contexts));
            Add(new ShowBuyMessageSystem(contexts));
            Add(new WaitForPowerupClickSystem(contexts));
            Add(new WaitForPowerupPurchaseSystem(contexts));
            Add(new ShowEquipMessageSystem(contexts));
            Add(new WaitForPowerupEquipSystem(contexts));
            Add(new WaitForRoundEndSystem(contexts));
            Add(new ShowEndMessageSystem(contexts));
            Add(new FinishPowerupTutorialSystem(contexts));
        }

        public override void Execute()
        {
            // The meta context must hold an onboarding state before the first Execute.
            if (_contexts.meta.onboardingState.value != OnboardingState.Powerup) return;
            base.Execute();
        }
    }
}
