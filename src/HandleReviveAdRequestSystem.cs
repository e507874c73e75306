/*
 * Handles the revive-ad request flag. When the flag is set, a ready "Revive" rewarded ad is
 * requested; with no ad ready, the revive is rejected at once. A successful ad sets the revive
 * state to Confirmed, and a failed one sets it to Rejected. Each outcome clears the flag, so a
 * later request can trigger again.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{

    public class HandleReviveAdRequestSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;

        [Inject]
        private readonly AdFlowController _adFlowController;

        public HandleReviveAdRequestSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ReviveAdRequest.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagReviveAdRequest;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (_adFlowController.IsRewardedAdReady("Revive"))
            {
                Confirm();
            }
            else
            {
                Reject();
            }
        }

        protected void Confirm()
        {
            // The result arrives later through AdCallback; the request flag stays set until then.
            _adFlowController.RequestRewardedAd("Revive", AdCallback);
        }

        private void AdCallback(bool isSuccess)
        {
            if (isSuccess)
            {
                _contexts.meta.flagReviveAdRequest = false;
                _contexts.meta.ReplaceReviveState(ReviveState.Confirmed);
            }
            else
            {
                Reject();
            }
        }

        private void Reject()
        {
            _contexts.meta.flagReviveAdRequest = false;
            _contexts.meta.ReplaceReviveState(ReviveState.Rejected);
        }
    }
}
