/*
 * When a gameplay tutorial step component is added, queues a chained event on the shared tutorial
 * event chain instead of starting the round at once. The round starts only when the queue reaches
 * that event, after whatever was queued before it.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class RestartRoundSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        
        [Inject]
        private readonly RoundStateService _roundStateService;

        public RestartRoundSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameplayTutorialStep.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasGameplayTutorialStep;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            EventChainQueue queue = _contexts.meta.gameplayTutorialEventChain.queue;
            // Each step addition queues one StartRound; the queue must already exist from
            // InitEventChainSystem.
            queue.Enqueue(new EventChainQueue.ChainedEvent(StartRound));
        }

        /// <summary>
        /// Starts the round, then calls callback so the queue can move to its next event.
        /// </summary>
        protected void StartRound(System.Action callback)
        {
            _roundStateService.StartRound();
            callback();
        }
    }
}
