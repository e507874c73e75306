/*
 * Writes the free-award added time to persistent storage whenever the unique component is added or
 * replaced, then raises the meta save-request flag. The stored key is the one InitFreeAwardsSystem
 * reads back at start-up.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    internal class SaveFreeAwardsAddedTimeSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private IGroup<MetaEntity> _listeners;

        public SaveFreeAwardsAddedTimeSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
        {
            _contexts = contexts;
            _listeners = _contexts.meta.GetGroup(MetaMatcher.FreeAwardsListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.FreeAwardsAddedTime.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasFreeAwardsAddedTime;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            // Several changes made before this runs are saved once, with the latest value.
            var updatedValue = _contexts.meta.freeAwardsAddedTime.value;
            PersistentStorage.SetDate("tbs.freeAwards.lastTimeAdded", updatedValue);
            _contexts.meta.flagSaveRequest = true;
        }
    }
}
