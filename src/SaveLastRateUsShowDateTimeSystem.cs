/*
 * Writes the last rate-us popup time to persistent storage whenever that meta component is set or
 * replaced, so the delay between popups survives restarts.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
namespace Zalvevex {
    public class SaveLastRateUsShowDateTimeSystem : ReactiveSystem<MetaEntity> {

        private Contexts _contexts;

        public SaveLastRateUsShowDateTimeSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.LastRateUsShowDateTime);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasLastRateUsShowDateTime;
        }

        /// <summary>
        /// Also fires after the init system loads the stored value, which simply writes the same
        /// time back.
        /// </summary>
        protected override void Execute(List<MetaEntity> entities) {
            PersistentStorage.SetDate("tbs.rateUs.lastRateUsShowDateTime", _contexts.meta.lastRateUsShowDateTime.value);
        }
    }
}
