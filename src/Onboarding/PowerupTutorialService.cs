/*
 * Keeps the powerup tutorial state in the meta context: the step reached, and whether tutorial
 * cash was granted. The cash amount comes from the config pack for the consumable named by
 * GetConsumableId. Coins move through CurrencyManager, and the cash flag is mirrored to persistent
 * storage so LoadPowerupTutorialCashState can restore it.
 */
using Entitas;
using Zalvevex.Common;
using Zalvevex.Onboarding.PowerupTutorial;

namespace Zalvevex.Onboarding
{
    public class PowerupTutorialService
    {
        readonly Contexts _contexts;
        readonly GameConfig _config;
        readonly GameStateService _gameStateService;

        protected PowerupTutorialService( Contexts contexts, GameConfig config )
        {
            _contexts = contexts;
			_config = config;
        }

        /// <summary>
        /// Returns the price of the consumable's pack with amount 3; for example, a matching pack
        /// with scPrice 120 returns 120, and no match returns 105.
        /// </summary>
        public int GetTutorialCashAmount()
        {
            foreach ( var pw in _config.powerupConfig.powerupPacks )
            {
                if ( pw.powerupId == GetConsumableId() && pw.amount == 3 )
                {
                    return pw.scPrice;
                }
            }
            return 105;
        }

        /// <summary>
        /// Takes back the same amount AddTutorialCash granted, provided the config has not changed
        /// between the two calls.
        /// </summary>
        public void RemoveTutorialCash()
        {
            CurrencyManager.AddCoins(-GetTutorialCashAmount(), GainSource.Default);
            SetPowerupTutorialCashState( false );
        }

        /// <summary>
        /// Coins change on every call; only the flag write is skipped when the flag already
        /// matches.
        /// </summary>
        public void AddTutorialCash()
        {
            CurrencyManager.AddCoins(GetTutorialCashAmount(), GainSource.Default);
            SetPowerupTutorialCashState( true );
        }

        public void SetPowerupTutorialCashState( bool newState )
        {
            // An unchanged state causes no storage write.
            if ( _contexts.meta.hasPowerupTutorialCash == newState )
            {
                return;
            }
            _contexts.meta.hasPowerupTutorialCash = newState;
            PersistentStorage.SetBool( "tbs.powerupTutorialCash", newState );
        }

        public bool GetPowerupTutorialCashState()
        {
            return _contexts.meta.hasPowerupTutorialCash;
        }

        /// <summary>
        /// Storage overrides the current flag, and a missing key reads as false.
        /// </summary>
        public bool LoadPowerupTutorialCashState()
        {
            _contexts.meta.hasPowerupTutorialCash = PersistentStorage.GetBool( "tbs.powerupTutorialCash", false );
            return _contexts.meta.hasPowerupTutorialCash;
        }

        /// <summary>
        /// A missing step component reads as Start without creating one.
        /// </summary>
        public PowerupTutorialStep GetStep()
        {
            if ( !_contexts.meta.hasPowerupTutorialStep )
            {
                return PowerupTutorialStep.Start;
            }
            return _contexts.meta.powerupTutorialStep.step;
        }

        public void SetStep( PowerupTutorialStep step )
        {
            _contexts.meta.ReplacePowerupTutorialStep( step );
        }

        /// <summary>
        /// Without a step, it is first reset to Start, so the first advance lands on the value
        /// declared after Start.
        /// </summary>
        public void AdvanceTutorialStep()
        {
            if ( !_contexts.meta.hasPowerupTutorialStep )
            {
                ResetTutorialStep();
            }
            // Adds one to the enum value, so the step order follows the declaration order of
            // PowerupTutorialStep.
            _contexts.meta.ReplacePowerupTutorialStep( _contexts.meta.powerupTutorialStep.step + 1 );
        }

        public void ResetTutorialStep()
        {
            _contexts.meta.ReplacePowerupTutorialStep( PowerupTutorialStep.Start );
        }

        /// <summary>
        /// Reads the onboarding state without a presence check once the game state is Endless.
        /// </summary>
        public bool IsEndlessModeAndPowerupTutorial()
        {
            return _contexts.meta.hasGameState && _contexts.meta.gameState.current == GameState.Endless &&
                _contexts.meta.onboardingState.value == OnboardingState.Powerup;
        }

        public string GetConsumableId()
        {
            return "life";
        }

        public PowerupTutorialStep GetMinimumStepToFinish()
        {
            return PowerupTutorialStep.WaitForRoundEnd;
        }
    }
}
