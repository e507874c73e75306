/*
 * Turns the Facebook profile and friends list into an analytics event. For each entity that gains
 * the FacebookTD component, the service builds columns from both, and a new meta entity carries a
 * copy of them. The source entity is then destroyed so its data goes no further.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Records the Facebook profile and friends as an analytics event once the player connects,
    /// then destroys the entity that carried them.
    /// </summary>
    public class CollectFacebookTreasureDataSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        [Inject] readonly TreasureDataService _service;

        public CollectFacebookTreasureDataSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.FacebookTD.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasFacebookTD;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            foreach (var entity in entities)
            {
                var columns = _service.GetFBColumns(entity.facebookTD.data, entity.facebookTD.friends);
                _contexts.meta.CreateEntity().AddTreasureDataEvent(new Dictionary<string, object>(columns));
                // The entity is destroyed only after its columns are built, since GetFBColumns
                // reads its data.
                entity.Destroy();
            }
        }
    }
}
