/*
 * Lowers the unique refresh-result-panels flag after the systems that react to it have run, so the
 * next time the flag is raised it triggers them again.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Endless
{
    public class ConsumeSetOpenPanelsFlagSystem : ReactiveSystem<UiEntity>
    {
        readonly Contexts _contexts;

        public ConsumeSetOpenPanelsFlagSystem(Contexts contexts) : base(contexts.ui)
        {
            _contexts = contexts;
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context)
        {
            return context.CreateCollector(UiMatcher.RefreshResultPanels);
        }

        protected override bool Filter(UiEntity entity)
        {
            return entity.flagRefreshResultPanels;
        }

        protected override void Execute(List<UiEntity> entities)
        {
            // This system is registered last in EndlessResultScreenSystem, so the systems before
            // it still see the flag set when their filters run.
            _contexts.ui.flagRefreshResultPanels = false;
        }
    }
}
