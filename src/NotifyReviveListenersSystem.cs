/*
 * Forwards each change of the unique revive state to every entity holding a revive listener. The
 * listener group is built once and stays live. Each Execute iterates a snapshot array of it, so
 * listener entities added or removed during notification do not change the current loop.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{

    public class NotifyReviveListenersSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private IGroup<MetaEntity> _listenerGroup;
        
        public NotifyReviveListenersSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _listenerGroup = _contexts.meta.GetGroup(MetaMatcher.ReviveListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ReviveState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasReviveState;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var reviveState = entities.SingleEntity();
            var listeners = _listenerGroup.GetEntities();
            foreach (var listener in listeners)
            {
                // Listeners get the value current at Execute time, so several replaces within one
                // frame reach them as the last value only.
                listener.reviveListener.listener.ReviveStateUpdated(reviveState.reviveState.current);
            }
        }
    }

    
}
