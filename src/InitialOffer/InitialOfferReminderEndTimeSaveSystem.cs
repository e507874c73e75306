/*
 * Reactive meta system that persists the reminder end time each time the component is added or
 * replaced, including the replacement made after a claim. It stores the value as DateTime.ToBinary
 * under the same key the load system reads, then flags that key with SetDontSync.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.InitialOffer
{
    public class InitialOfferReminderEndTimeSaveSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;

        public InitialOfferReminderEndTimeSaveSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.InitialOfferReminderEndTime.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // The component is checked again at execution time, since it may have been removed
            // after being collected.
            return _contexts.meta.hasInitialOfferReminderEndTime;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // The value is saved with ToBinary so that DateTime.FromBinary in the load system
            // restores it exactly.
            PersistentStorage.SetLong("tbs.initialOfferEndTime",
                                      _contexts.meta.initialOfferReminderEndTime.value.ToBinary());
            PersistentStorage.SetDontSync("tbs.initialOfferEndTime");
        }
    }
}
