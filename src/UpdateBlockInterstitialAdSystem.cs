/*
 * Copies the UI flag flagCanRateUsPopupBeShown into the meta flagBlockInterstitialAd, which
 * ShowInterstitialSystem checks before showing an interstitial. It runs whenever
 * CanRateUsPopupBeShown or OnRateUsPopupShow is added to a UI entity, and copies the current value
 * whichever entity triggered it.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class UpdateBlockInterstitialAdSystem : ReactiveSystem<UiEntity>
    {
        private Contexts _contexts;

        public UpdateBlockInterstitialAdSystem(Contexts contexts) : base(contexts.ui)
        {
            _contexts = contexts;
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context)
        {
            return context.CreateCollector(UiMatcher.AnyOf(UiMatcher.CanRateUsPopupBeShown, UiMatcher.OnRateUsPopupShow));
        }

        protected override bool Filter(UiEntity entity)
        {
            return true;
        }

        protected override void Execute(List<UiEntity> entities)
        {
            _contexts.meta.flagBlockInterstitialAd = _contexts.ui.flagCanRateUsPopupBeShown;
        }
    }
}
