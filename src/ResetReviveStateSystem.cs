/*
 * Clears per-round revive bookkeeping each time the round state is set to Idle. Consumed revives
 * and paid revive count return to 0, and any pending revive-ad request is dropped. This gives
 * DisplayReviveModalSystem's per-round limit a fresh start each round.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{

    public class ResetReviveStateSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private IGroup<MetaEntity> _hcPurchaseGroup;
        
        public ResetReviveStateSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Idle;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            _contexts.meta.ReplaceConsumedRevives(0);
            _contexts.meta.ReplaceReviveHCPurchaseCount(0);
            _contexts.meta.flagReviveAdRequest = false;
        }
    }
}
