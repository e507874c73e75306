/*
 * Advances the gameplay tutorial when a round finishes in the GamePlayTutorial state and the
 * semi-scripted strategy reports its script completed. The next configured step replaces the
 * current one. After the last step the component is removed, which CompleteGameplayTutorialSystem
 * and FlushEventChainSystem react to.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class CompleteStepSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private GameConfig _config;
        
        [Inject]
        private OnboardingService _util;

        private List<string> _messages;

        public CompleteStepSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
            _messages = new List<string>(2);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Only RoundState additions with value Finished pass; other round states are skipped.
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Finished rounds outside the tutorial state are ignored, so normal play never changes
            // the step.
            if (_contexts.meta.gameState.current != GameState.GamePlayTutorial)
            {
                return;
            }

            if (_util.IsGameplayTutorialStepComplete())
            {
                CompleteStep();
            }
        }

        private void CompleteStep()
        {
            // With steps a, b, c and current b, next is c. With current c there is none, so the
            // component is removed.
            var nextStep = _util.GetNextGameplayTutorialStep();
            if (nextStep != null)
            {
                _contexts.meta.ReplaceGameplayTutorialStep(nextStep.stepId);
            }
            else
            {
                _contexts.meta.RemoveGameplayTutorialStep();;
            }
        }
    }
}
