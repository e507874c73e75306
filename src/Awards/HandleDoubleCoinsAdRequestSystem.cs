/*
 * Handles the double-coins request flag set by AwardsService. If a "DoubleSC" rewarded ad is
 * ready, it is requested with VideoClosed as callback. A successful close sets
 * flagDoubleCoinsSuccess, which AddDoubledCoinsSystem and HideDoubleCoinsButtonSystem react to.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Awards
{
    public class HandleDoubleCoinsAdRequestSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;

        [Inject]
        private readonly AdFlowController _adFlowController;

        public HandleDoubleCoinsAdRequestSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.DoubleCoinsAdRequest.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagDoubleCoinsAdRequest;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (_adFlowController.IsRewardedAdReady("DoubleSC"))
            {
                _adFlowController.RequestRewardedAd("DoubleSC", VideoClosed);
            }

            // The request flag is cleared whether or not an ad was requested, so a later button
            // press can set it again.
            _contexts.meta.flagDoubleCoinsAdRequest = false;
        }

        private void VideoClosed(bool success)
        {
            // A failed ad leaves every flag unchanged.
            if (success)
            {
                _contexts.meta.flagDoubleCoinsSuccess = true;
            }
        }
    }
}
