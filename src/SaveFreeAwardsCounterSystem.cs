/*
 * Persists the free-award counter under the key InitFreeAwardsSystem loads, on every addition or
 * replacement of the unique counter, and raises the meta save-request flag.
 */
using Entitas;
using Zalvevex.Common;
using Object = UnityEngine.Object;

namespace Zalvevex
{
    internal class SaveFreeAwardsCounterSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private IGroup<MetaEntity> _listeners;

        public SaveFreeAwardsCounterSystem(Contexts contexts, GameConfig gameConfig)
            : base(contexts.meta)
        {
            _contexts = contexts;
            _listeners = _contexts.meta.GetGroup(MetaMatcher.FreeAwardsListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.FreeAwardsCounter.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasFreeAwardsCounter;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            var updatedValue = _contexts.meta.freeAwardsCounter.value;
            PersistentStorage.SetInt("tbs.freeAwards.counter", updatedValue);
            // The flag is raised even when the value is unchanged; raising an already raised flag
            // has no further effect.
            _contexts.meta.flagSaveRequest = true;
        }
    }
}
