/*
 * Refreshes every UI trick view whose trickHash matches a meta entity that gained UnlockedTrick.
 * Filter drops collected entities that lost the component before Execute runs, and the TrickView
 * index finds the matching views.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class RerfreshTrickViewSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<UiEntity> _viewGroup;
        readonly Contexts _contexts;

        public RerfreshTrickViewSystem(Contexts contexts) :  base(contexts.meta)
        {
            _viewGroup = contexts.ui.GetGroup(UiMatcher.TrickView);
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.UnlockedTrick);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasUnlockedTrick;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            foreach (var entity in entities)
            {
                // Each collected entity triggers its own lookup and refresh, so a view can refresh
                // more than once in a single batch.
                RefreshViewsForTrick(entity.unlockedTrick.trickHash);
            }
        }

        protected void RefreshViewsForTrick(int trickHash)
        {
            var entities = _contexts.ui.GetEntitiesWithTrickView(trickHash);
            foreach (var viewEntity in entities)
            {
                viewEntity.trickView.instance.Refresh();
            }
        }
    }
}
