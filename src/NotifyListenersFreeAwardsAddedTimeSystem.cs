/*
 * Pushes the current free-award added time to every registered free-award listener whenever that
 * unique component is added or replaced. The replacements come from InitFreeAwardsSystem,
 * GiveFreeAwardsSystem and RequestFreeAwardSystem.
 */
using Entitas;

namespace Zalvevex
{
    internal class NotifyListenersFreeAwardsAddedTimeSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private IGroup<MetaEntity> _listeners;

        public NotifyListenersFreeAwardsAddedTimeSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
        {
            _contexts = contexts;
            _listeners = _contexts.meta.GetGroup(MetaMatcher.FreeAwardsListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(
            IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.FreeAwardsAddedTime.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasFreeAwardsAddedTime;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            // The value is read once from the unique component, so every listener in one pass sees
            // the same time.
            var updatedValue = _contexts.meta.freeAwardsAddedTime.value;
            // A listener registered twice is called twice.
            var listeners = _listeners.GetEntities();
            foreach (var listenerHolder in listeners)
            {
                listenerHolder.freeAwardsListener.listener.FreeAwardsAddedTimeUpdated(updatedValue);
            }
        }
    }
}
