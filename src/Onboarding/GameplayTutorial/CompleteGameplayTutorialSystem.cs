using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;
using UnityEngine;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    /// <summary>
    /// Once the last step is removed, queues the return to the main menu so it runs after earlier
    /// queued events.
    /// </summary>
    public class CompleteGameplayTutorialSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        
        [Inject]
        private readonly OnboardingService _util;

        [Inject]
        private readonly GameStateService _gameStateService;

        public CompleteGameplayTutorialSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameplayTutorialStep.Removed());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Removing a step and adding the next fires this trigger too; a step still being
            // present means the tutorial isn't finished.
            if (_contexts.meta.hasGameplayTutorialStep)
            {
                return;
            }

            EventChainQueue queue = _contexts.meta.gameplayTutorialEventChain.queue;

            queue.Enqueue(new EventChainQueue.ChainedEvent(Complete));

            _contexts.meta.ReplaceGameplayTutorialEventChain(queue);
        }

        /// <summary>
        /// Makes the main menu the start state so a restart does not go back into the tutorial,
        /// then advances onboarding. The scripted strategy override is already gone: the last step
        /// completes with its mirrored new-trick tutorial, whose completion removes it.
        /// </summary>
        private void Complete(System.Action callback)
        {
            _gameStateService.SetStartState(GameState.MainMenu);
            _gameStateService.SetState(GameState.MainMenu);
            _util.AdvanceOnboardingState();
            // The queue waits for this callback before the next event runs.
            callback();
        }
    }
}
