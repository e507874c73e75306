/*
 * Closes every double-coins button view when the round state becomes Idle or when the doubling
 * succeeds. Buttons are found through the UI group of entities with both DoubleCoinsButton and
 * View, which DoubleCoinsButton registers on injection.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Awards.UI
{
    public class HideDoubleCoinsButtonSystem : ReactiveSystem<MetaEntity>
    {
        private readonly IGroup<UiEntity> _viewGroup;
        
        public HideDoubleCoinsButtonSystem(Contexts contexts) : base(contexts.meta)
        {
            _viewGroup = contexts.ui.GetGroup(UiMatcher.AllOf(UiMatcher.DoubleCoinsButton, UiMatcher.View));
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Two groups feed one collector, each reacting to additions, so a replaced RoundState
            // and a newly set success flag both reach Filter.
            return new Collector<MetaEntity>(new[]
            {
                context.GetGroup(MetaMatcher.RoundState),
                context.GetGroup(MetaMatcher.DoubleCoinsSuccess)
            }, new[] { GroupEvent.Added, GroupEvent.Added });
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Idle ||
                   entity.flagDoubleCoinsSuccess;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var buttonEntities = _viewGroup.GetEntities();

            foreach (var b in buttonEntities)
            {
                // The cast requires every registered button view to implement IPanelView.
                var view = (IPanelView) b.view.instance;
                view.Close();
            }
        }
    }
}
