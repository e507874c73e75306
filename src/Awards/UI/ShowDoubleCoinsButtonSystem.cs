/*
 * Opens every double-coins button view when the round state becomes Finished and AwardsService
 * reports the double-coins ad as available. It uses the same view group as
 * HideDoubleCoinsButtonSystem, which closes those views again.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Awards.UI
{
    public class ShowDoubleCoinsButtonSystem : ReactiveSystem<MetaEntity>
    {
        private readonly IGroup<UiEntity> _viewGroup;

        [Inject] 
        private readonly AwardsService _awardsServie;

        public ShowDoubleCoinsButtonSystem(Contexts contexts) : base(contexts.meta)
        {
            _viewGroup = contexts.ui.GetGroup(UiMatcher.AllOf(UiMatcher.DoubleCoinsButton, UiMatcher.View));
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // When the offer is unavailable, the buttons keep their current visibility.
            if (!ShowShowButton())
            {
                return;
            }

            var buttonEntities = _viewGroup.GetEntities();

            foreach (var b in buttonEntities)
            {
                var view = (IPanelView) b.view.instance;
                view.Open();
            }
        }

        /// <summary>
        /// Reads AwardsService.IsDoubleCoinsAdAvailable at execution time, so it reflects the trick
        /// count and ad readiness when the round has just finished.
        /// </summary>
        private bool ShowShowButton()
        {
            return _awardsServie.IsDoubleCoinsAdAvailable;
        }
    }
}
