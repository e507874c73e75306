/*
 * When the revive-ad request flag is set, appends a step to the round-finished event chain that
 * shows a "Revive" rewarded ad. The step runs when FlushRoundFinishedQueueSystem flushes that
 * queue, and the chain continues once the ad callback fires.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{

    public class DisplayReviveAdSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;

        [Inject]
        private readonly AdFlowController _adFlowController;

        public DisplayReviveAdSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ReviveAdRequest);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagReviveAdRequest;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var queue = _contexts.meta.roundFinishedEventQueue.queue;
            queue.Enqueue(new EventChainQueue.ChainedEvent(ShowAd));
            // Replacing the component with the same queue instance still raises a replace event,
            // so systems watching the queue react.
            _contexts.meta.ReplaceRoundFinishedEventQueue(queue);
        }

        protected void ShowAd(System.Action completed)
        {
            // The ad result is discarded; completed is called for any outcome, so later chained
            // events are not held up by a failed ad.
            _adFlowController.RequestRewardedAd("Revive", _ => { completed(); });
        }
    }
}
