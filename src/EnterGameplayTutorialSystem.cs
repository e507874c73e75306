/*
 * Switches the trick manager to the semi-scripted strategy and, through its base (given
 * GameState.GamePlayTutorial), runs OnEnter to set up the tutorial. OnEnter makes sure a gameplay
 * tutorial step is in the meta context, loads that step's trick script and records the tutorial as
 * the start state. The step is restored from persistent storage when saved, otherwise taken from
 * the first configured step.
 */
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{
    public class EnterGameplayTutorialSystem : EnterGameStateSystem
    {
        private GameConfig _config;
        private Contexts _contexts;
        private OnboardingService _util;
        private TricksService _tricksService;
        private GameStateService _gameStateSerivce;

        public EnterGameplayTutorialSystem(Contexts contexts, GameConfig config) : base(contexts, GameState.GamePlayTutorial)
        {
            _config = config;
            _contexts = contexts;
        }

        [Inject]
        private void Inject(OnboardingService util, TricksService tricksService, GameStateService gameStateService)
        {
            _util = util;
            _tricksService = tricksService;
            _gameStateSerivce = gameStateService;
        }

        protected override void OnEnter(GameState previous)
        {
            Manager<TrickManager>.Instance.Strategy = Manager<SemiScriptedStrategy>.Instance;
            
            // The step must exist before LoadCurrentStepScript, which reads the step id from the
            // meta context.
            InitGameplayStepComponent();
            _util.LoadCurrentStepScript();
            
            _gameStateSerivce.SetStartState(GameState.GamePlayTutorial);
        }

        private void InitGameplayStepComponent()
        {
            if (PersistentStorage.HasKey("tbs.gameplaytutorial.step"))
            {
                MetaEntity metaEntity = _contexts.meta.CreateEntity();
                // Adds the stored component at index 32, the same index and key
                // SaveGameplayTutorialStepSystem is built with.
                metaEntity.AddComponent(32, PersistentStorage.GetObject<GameplayTutorialStepComponent>("tbs.gameplaytutorial.step"));
            }
            else
            {
                // With nothing saved the tutorial begins at the first configured step; an empty
                // gameplaySteps list would throw here.
                var step = _config.onboardingConfig.gameplaySteps[0].stepId;
                _contexts.meta.ReplaceGameplayTutorialStep(step);
            }
        }
    }
}
