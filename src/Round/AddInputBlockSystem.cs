/*
 * Each time the round state is added or replaced with Running, blocks KickerinhoInput for 0.5
 * seconds, so input in the first half second of a round is ignored.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.Round
{

    public class AddInputBlockSystem : ReactiveSystem<MetaEntity>
    {
        public AddInputBlockSystem(Contexts contexts) : base(contexts.meta)
        {
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) => context.CreateCollector(MetaMatcher.RoundState);

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Running;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            KickerinhoInput.BlockForSeconds(0.5f);
        }
    }
}
