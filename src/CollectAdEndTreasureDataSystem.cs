/*
 * Turns each finished ad into an analytics event. For every entity that gains ad-end data, the
 * service builds columns from the ad's id, type, status and placement. A new meta entity then
 * carries a copy of them as a TreasureData event, while the ad-end entity itself is left in place.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Records an analytics event for every finished ad; the ad systems own the ad-end entity.
    /// </summary>
    public class CollectAdEndTreasureDataSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        [Inject] readonly TreasureDataService _service;

        public CollectAdEndTreasureDataSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.AdEndData.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Entities that lost their ad-end data before Execute are dropped here.
            return entity.hasAdEndData;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            foreach (var entity in entities)
            {
                var ad = entity.adEndData;
                var columns = _service.GetAdEndColumns(ad.id, ad.type.ToString(), ad.status.ToString(), ad.placement);
                _contexts.meta.CreateEntity().AddTreasureDataEvent(new Dictionary<string, object>(columns));
            }
        }
    }
}
