/*
 * Keeps Unity's multi-touch input in step with the round: each time the unique round state is
 * added or replaced, multi-touch is enabled while the state is Running and disabled for every
 * other value.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Zenject;

namespace Zalvevex
{

    public class ChangeInputOnRoundStateChangedSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        
        [Inject]
        private GameStateService _gameStateService;
        
        public ChangeInputOnRoundStateChangedSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // SingleEntity throws unless exactly one entity was collected; round state is unique
            // on the meta context, so that one entity holds it.
            var roundState = entities.SingleEntity();
            Input.multiTouchEnabled = (roundState.roundState.value == RoundState.Running);
        }
    }

}
