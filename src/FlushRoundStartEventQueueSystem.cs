/*
 * When the round state becomes Idle, runs the chained events in the round-start queue and then
 * replaces the component with the same queue so watchers of that component react.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{

    public class FlushRoundStartEventQueueSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;

        public FlushRoundStartEventQueueSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Idle;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var newQueue = _contexts.meta.roundStartEventChain.queue;
            // Null means no completion callback; the replace below runs as soon as NotifyAll
            // returns.
            newQueue.NotifyAll(null);
            _contexts.meta.ReplaceRoundStartEventChain(newQueue);
        }
    }

}
