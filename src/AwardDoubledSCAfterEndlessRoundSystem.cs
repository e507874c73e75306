/*
 * Doubles the visible coin reward of an Endless round when ads are disabled. When the UI
 * refresh-result-panels flag is raised, and only in Endless with ads disabled, it credits the
 * round's coin gain once more through CurrencyManager. It then tells every double-soft-currency
 * view to animate the doubled amount.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Endless.UI.ResultScreen.PlayerScore;
using Zenject;

namespace Zalvevex
{
    public class AwardDoubledSCAfterEndlessRoundSystem : ReactiveSystem<UiEntity>
    {
        Contexts _contexts;

        /// <summary>
        /// Zenject fills this field. It must be injected before Execute runs, because
        /// ShouldAddDoubledReward reads it.
        /// </summary>
        [Inject]
        AwardsService _awardsService;
        readonly IGroup<UiEntity> _viewGroup;

        public AwardDoubledSCAfterEndlessRoundSystem(Contexts contexts) : base(contexts.ui)
        {
            _contexts = contexts;
            _viewGroup = _contexts.ui.GetGroup(UiMatcher.DoubleSoftCurrencyView);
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
            if (!ShouldAddDoubledReward())
            {
                return;
            }
            var value = _contexts.meta.coinsGainedInRound.value;
            // A round that gained no coins skips both the extra credit and the animation.
            if (value > 0)
            {
                AddSoftCurreny(value);
                // The views get the single-round amount; PlayerScoreFrame counts its label up to
                // twice this value.
                FireViews(value);
            }
        }

        bool ShouldAddDoubledReward()
        {
            return _contexts.meta.gameState.current == GameState.Endless && _awardsService.AdsDisabled;
        }

        void AddSoftCurreny(int coins)
        {
            CurrencyManager.AddCoins(coins, GainSource.Default);
        }

        void FireViews(int coins)
        {
            var entities = _viewGroup.GetEntities();
            foreach (var uiEntity in entities)
            {
                uiEntity.doubleSoftCurrencyView.view.FireDoubleSoftCurrencyVisuals(coins);
            }
        }
    }
}
