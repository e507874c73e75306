/*
 * Records the current unbiased time as the last rate-us popup time when the ui show flag is
 * raised; SaveLastRateUsShowDateTimeSystem then persists it, restarting the delay between popups.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex {
    public class UpdateLastRateUsShowDateTimeSystem : ReactiveSystem<UiEntity> {

        private Contexts _contexts;

        public UpdateLastRateUsShowDateTimeSystem(Contexts contexts, GameConfig config) : base(contexts.ui) {
            _contexts = contexts;
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context) {
            return context.CreateCollector(UiMatcher.OnRateUsPopupShow);
        }

        protected override bool Filter(UiEntity entity) {
            return entity.flagOnRateUsPopupShow;
        }

        protected override void Execute(List<UiEntity> entities) {
            _contexts.meta.ReplaceLastRateUsShowDateTime(UnbiasedTime.Instance.Now());
        }
    }
}
