/*
 * Handles a revive paid with hard currency. When the purchase request flag is set, it tries to buy
 * the revive at ReviveService's price. On success the revive state becomes Confirmed, the paid
 * revive count goes up by one and the flag is cleared. If the player cannot pay, an offer popup
 * for the missing gems is shown. Buying through the popup retries the purchase. Declining, closing
 * or a second failed purchase sets the state to Rejected and clears the flag.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex
{

    public class HandleReviveHcPurchaseSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private GameConfig _config;

        [Inject]
        private readonly ReviveService _service;

        [Inject]
        private readonly InAppPopupService _inAppPopupService;

        public HandleReviveHcPurchaseSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ReviveHCPurchaseRequest.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagReviveHCPurchaseRequest;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var price = _service.RevivePrice;
            var isSucessful = CurrencyManager.MakePurchase(price);
            if (isSucessful)
            {
                ConfirmPurchase();
            }
            else
            {
                DisplayOfferPopup();
            }
            
        }
        
        private void ConfirmPurchase()
        {
            _contexts.meta.ReplaceReviveState(ReviveState.Confirmed);
            IncrementPurchaseCount();
            _contexts.meta.flagReviveHCPurchaseRequest = false;
        }

        private void IncrementPurchaseCount()
        {
            // The count starts at 0 and is reset to 0 when a round goes Idle; two paid revives in
            // one round leave it at 2.
            var currentValue = _contexts.meta.reviveHCPurchaseCount.value;
            _contexts.meta.ReplaceReviveHCPurchaseCount(currentValue + 1);
        }
        
        private void DisplayOfferPopup()
        {
            // The popup is given the shortfall: a price of 50 gems with 20 in hand asks for 30.
            // The same rejection handler is passed for both non-purchase outcomes.
            _inAppPopupService.DisplayHC(_service.RevivePrice.gems - CurrencyManager.Gems, HandleHCInAppPurchase,
                OfferRejected, OfferRejected);
        }
        
        private void HandleHCInAppPurchase()
        {
            // The price is read again here, after the in-app purchase may have added gems.
            var successfullPurchase = CurrencyManager.MakePurchase(_service.RevivePrice);
            if (successfullPurchase)
            {
                ConfirmPurchase();
            }
            else
            {
                OfferRejected();
            }
        }
        
        private void OfferRejected()
        {
            _contexts.meta.ReplaceReviveState(ReviveState.Rejected);
            _contexts.meta.flagReviveHCPurchaseRequest = false;
        }
    }
}
