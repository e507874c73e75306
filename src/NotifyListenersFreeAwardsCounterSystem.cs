/*
 * Pushes the current free-award count to every registered listener whenever the unique counter is
 * added or replaced. That happens on start-up, when time grants awards, and when an award is
 * claimed.
 */
using Entitas;
using Object = UnityEngine.Object;

namespace Zalvevex
{
    internal class NotifyListenersFreeAwardsCounterSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private IGroup<MetaEntity> _listeners;
        public NotifyListenersFreeAwardsCounterSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
        {
            _contexts = contexts;
            _listeners = _contexts.meta.GetGroup(MetaMatcher.FreeAwardsListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(
            IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.FreeAwardsCounter.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasFreeAwardsCounter;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            // Only the latest value reaches listeners; several changes before this system runs
            // collapse into one call.
            var updatedValue = _contexts.meta.freeAwardsCounter.value;
            // Iterates a snapshot, so a listener may unregister itself from inside its callback.
            var listeners = _listeners.GetEntities();
            foreach (var listenerHolder in listeners)
            {
                listenerHolder.freeAwardsListener.listener.FreeAwardsCounterUpdated(updatedValue);
            }
        }
    }
}
