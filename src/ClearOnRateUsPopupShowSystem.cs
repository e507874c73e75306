/*
 * Lowers the unique ui OnRateUsPopupShow flag after it is raised, so the flag acts as a one-shot
 * event.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex {
    public class ClearOnRateUsPopupShowSystem : ReactiveSystem<UiEntity> {

        private Contexts _contexts;

        public ClearOnRateUsPopupShowSystem(Contexts contexts, GameConfig config) : base(contexts.ui) {
            _contexts = contexts;
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context) {
            return context.CreateCollector(UiMatcher.OnRateUsPopupShow);
        }

        protected override bool Filter(UiEntity entity) {
            return entity.flagOnRateUsPopupShow;
        }

        /// <summary>
        /// Runs after UpdateLastRateUsShowDateTimeSystem in the UI feature, so that system still
        /// sees the flag set when it filters.
        /// </summary>
        protected override void Execute(List<UiEntity> entities) {
            _contexts.ui.flagOnRateUsPopupShow = false;
        }
    }
}
