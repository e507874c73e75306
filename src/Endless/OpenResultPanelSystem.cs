/*
 * Refreshes every Endless result frame when the refresh-result-panels flag is raised. A frame is a
 * UI entity that carries both the EndlessResultFrame marker and a View. PlayerScoreFrame,
 * EndlessResultPanel and NoInternetEndlessIndicator each register themselves this way and decide
 * in their own Refresh what to show.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Endless
{
    public class OpenResultPanelSystem : ReactiveSystem<UiEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<UiEntity> _viewGroup;

        public OpenResultPanelSystem(Contexts contexts) : base(contexts.ui)
        {
            _contexts = contexts;
            _viewGroup = _contexts.ui.GetGroup(UiMatcher.AllOf(UiMatcher.EndlessResultFrame, UiMatcher.View));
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
            OpenPanels();
        }

        protected void OpenPanels()
        {
            var entities = _viewGroup.GetEntities();
            foreach (var entity in entities)
            {
                // Every matching view instance must implement IFrameView, or the cast throws.
                var view = (IFrameView) entity.view.instance;
                view.Refresh();
            }
        }
    }
}
