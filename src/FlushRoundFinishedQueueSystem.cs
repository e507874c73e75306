/*
 * When the round state becomes Finished, waits for the kicker's idle pose and then runs the
 * chained events in the round-finished queue in turn. When the chain completes, the same queue is
 * replaced into its component so systems watching it react.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    public class FlushRoundFinishedQueueSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        
        public FlushRoundFinishedQueueSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            Manager<KickerController>.Instance.WaitForIdlePose(Flush);
        }

        protected void Flush()
        {
            // Runs the steps enqueued during the round, such as the revive ad from
            // DisplayReviveAdSystem; NotifyAll calls FlushDone when the chain is done.
            _contexts.meta.roundFinishedEventQueue.queue.NotifyAll(FlushDone);
        }

        protected void FlushDone()
        {
            var newQueue = _contexts.meta.roundFinishedEventQueue.queue;
            _contexts.meta.ReplaceRoundFinishedEventQueue(newQueue);
        }
    }
}
