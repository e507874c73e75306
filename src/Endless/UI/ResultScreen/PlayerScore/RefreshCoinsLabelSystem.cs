/*
 * Copies the round's coin gain into every coins display whenever the meta CoinsGainedInRound
 * component is set or replaced.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public class RefreshCoinsLabelSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        IGroup<UiEntity> _coinsDisplaysGroup;

        public RefreshCoinsLabelSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _coinsDisplaysGroup = _contexts.ui.GetGroup(UiMatcher.CoinsGainedInRoundDisplay);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.CoinsGainedInRound);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasCoinsGainedInRound;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Only the last collected value is used. Last never sees an empty list, because the
            // reactive base calls Execute only when entities were collected. A later
            // FireDoubleSoftCurrencyVisuals tween starts from the value shown here.
            var latestValue = entities.Last().coinsGainedInRound.value;
            var displayEntities = _coinsDisplaysGroup.GetEntities();
            foreach (var entity in displayEntities)
            {
                entity.coinsGainedInRoundDisplay.frame.SetCoinsElement(latestValue);
            }
        }
    }
}
