/*
 * Reacts when a QuestAward component is added to a meta entity. On the next Execute, each such
 * entity's award info goes to the injected service, its columns become a new meta entity's
 * TreasureDataEvent, and the award entity is destroyed.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Records each completed quest's award as an analytics event, then destroys the entity that
    /// carried it.
    /// </summary>
    public class CollectQuestTreasureDataSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        [Inject] readonly TreasureDataService _service;

        public CollectQuestTreasureDataSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.QuestAward.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // The component may have been removed between collection and Execute, so such entities
            // are skipped.
            return entity.hasQuestAward;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            foreach (var entity in entities)
            {
                var columns = _service.GetQuestColumns(entity.questAward.info);
                // The columns are copied, so the event does not share the dictionary the service
                // returned.
                _contexts.meta.CreateEntity().AddTreasureDataEvent(new Dictionary<string, object>(columns));
                entity.Destroy();
            }
        }
    }
}
