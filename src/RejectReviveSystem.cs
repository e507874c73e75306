/*
 * Ends the round whenever the revive state is set to Rejected, such as after a failed revive ad or
 * a declined gem offer.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{

    public class RejectReviveSystem : ReactiveSystem<MetaEntity>
    {
        public RejectReviveSystem(Contexts contexts) : base(contexts.meta)
        {
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ReviveState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasReviveState && entity.reviveState.current == ReviveState.Rejected;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            RoundManager.FinishRound();
        }
    }
}
