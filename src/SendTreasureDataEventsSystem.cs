/*
 * Reacts to meta entities flagged as send requests. It uploads everything queued on the meta
 * treasureDataWrapper in one call, then destroys the request entities, so several requests in one
 * batch still cause a single upload.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    /// <summary>
    /// Uploads the queued analytics events when a send is requested, then drops the requests.
    /// </summary>
    public class SendTreasureDataEventsSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        public SendTreasureDataEventsSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.TreasureDataSendEvents);
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Drops entities whose flag was cleared again before Execute ran.
            return entity.flagTreasureDataSendEvents;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            _contexts.meta.treasureDataWrapper.wrapper.UploadEvents();

            foreach (var entity in entities)
            {
                // Destroying the collected requests means the next request starts a fresh batch.
                entity.Destroy();
            }
        }
    }
}
