using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class NotifyGameStateListenersSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private IGroup<MetaEntity> _listenerGroup;

        /// <summary>
        /// Registered listeners are kept in a group that stays up to date, so listeners added or
        /// removed after construction are seen on the next notification.
        /// </summary>
        public NotifyGameStateListenersSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _listenerGroup = _contexts.meta.GetGroup(MetaMatcher.GameStateListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(
            IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasGameState;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            // Copies the group so a listener may remove itself while being notified; one that an
            // earlier listener removed is not notified.
            var listeners = _listenerGroup.GetEntities();
            // Reads the unique component rather than the triggering entity, since the batch holds
            // that same entity.
            GameStateComponent gameStateComponent = _contexts.meta.gameState;
            foreach (var listenerHolder in listeners)
            {
                if (!listenerHolder.hasGameStateListener) continue;
                // A listener that changes the state from inside StateChanged is collected again
                // and notified on a later execution, not within this loop.
                listenerHolder.gameStateListener.listener.StateChanged
                    (gameStateComponent.previous, gameStateComponent.current);
            }
        }
    }
}
