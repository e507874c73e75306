/*
 * Shows a yes/no modal offering an in-app product and reports the outcome of the purchase through
 * callbacks. DisplayHC picks a gem pack large enough to cover a shortfall, builds its text and
 * hands it to Display. Display stores the success and failure callbacks and the product id in
 * fields. Purchase listeners are attached only when Yes is pressed, and they detach as soon as a
 * result arrives for that product. Only one offer is tracked at a time, because a second Display
 * call overwrites the stored state.
 */
using System.Linq;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine.Analytics.Experimental;
using Zenject;

namespace Zalvevex
{
    public class InAppPopupService
    {
        private const string ProductPopupCurrencyOfferContentKey = "product_popup_currency_offer_content";
        private const string ProductPopupHCOfferHeaderKey = "product_popup_hc_offer_header";
        /// <summary>
        /// Pending-offer state that Display writes and the purchase handlers read; it holds only
        /// the most recent offer.
        /// </summary>
        private System.Action _actionSuccessful;
        private System.Action _actionFailed;
        private string _productId;

        [Inject]
        private readonly GameConfig _config;

        /// <summary>
        /// These are added to static purchase events that other systems also listen to, so they
        /// must be removed again after a result.
        /// </summary>
        private void RegisterLiteners()
        {
            InAppManager.OnPurchase.Add(HandleInAppPurchase);
            InAppManager.OnPurchaseFailed.Add(HandleInAppPurchaseFailed);
        }

        private void UnregisterLiteners()
        {
            InAppManager.OnPurchase.Remove(HandleInAppPurchase);
            InAppManager.OnPurchaseFailed.Remove(HandleInAppPurchaseFailed);
        }

        public void DisplayHC(int missingHC, 
                              System.Action actionSuccessful, 
                              System.Action actionFailed, 
                              System.Action actionRejected)
        {
            HCInApp hcInApp = null;
            // The list is scanned in order and the first pack with amount >= missingHC is taken.
            // For example, with amounts [100, 500, 1200] and missingHC 300, the 500 pack is
            // chosen.
            for (var i = 0; i < _config.inAppConfig.hcInApps.Count; i++)
            {
                if (_config.inAppConfig.hcInApps[i].amount >= missingHC)
                {
                    hcInApp = _config.inAppConfig.hcInApps[i];
                    break;
                }
            }

            // If no pack is large enough, the last entry is offered instead: missing 2000 with the
            // list above offers 1200. An empty list makes Last() throw InvalidOperationException.
            if(hcInApp == null)
                hcInApp = _config.inAppConfig.hcInApps.Last();

            var gems = hcInApp.amount;
            var texts = LocalizationManager.GetLocalizedText(ProductPopupCurrencyOfferContentKey);
            // The localized template receives the gem price string as {0} and the store price of
            // the chosen product as {1}.
            texts = string.Format(texts,
                                  SpriteConsts.GemPrice(gems),
                                  Manager<InAppManager>.Instance.GetPriceString(hcInApp.productId));
                
            var headerText = LocalizationManager.GetLocalizedText(ProductPopupHCOfferHeaderKey);
            Display(hcInApp.productId, 
                    actionSuccessful,
                    actionFailed,
                    actionRejected, 
                    headerText, 
                    texts);
        }

        public void Display(string productId, 
                            System.Action actionSuccessful,
                            System.Action actionFailed,
                            System.Action actionRejected, 
                            string headerText,
                            string contentText)
        {
            // The rejection callback is not stored; it goes straight to the No button and never
            // touches the purchase listeners.
            _actionSuccessful = actionSuccessful;
            _actionFailed = actionFailed;
            _productId = productId;                
                
            var window = ModalManager.PushWindow();
            window.Show(new ModalWindowParams
                        {
                            Header = headerText,
                            Content = contentText,
                            CloseEnable = false,
                            Position = UnityEngine.TextAnchor.MiddleCenter
                        },
                        new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"),
                                        OfferConfirmed,
                                        null,
                                        true,
                                        true,
                                        15.0f),
                        new ButtonSetUp(LocalizationManager.GetLocalizedText("NO"),
                                        actionRejected,
                                        null,
                                        true,
                                        true,
                                        15.0f));
        }

        private void OfferConfirmed()
        {
            // Listeners are registered before BuyInApp is called, so a result raised immediately
            // by the purchase call is still caught.
            RegisterLiteners();
            Manager<InAppManager>.Instance.BuyInApp(_productId);
        }

        private void HandleInAppPurchase(string obj)
        {
            // Results for other products are ignored, so purchases started elsewhere do not fire
            // this offer's callbacks.
            if(obj != _productId)
                return;
                
            // Unregistering before invoking ensures each offer's callback runs at most once, even
            // if the callback starts a new offer.
            UnregisterLiteners();
            _actionSuccessful?.Invoke();                
        }

        private void HandleInAppPurchaseFailed(string obj)
        {
            if (obj != _productId)
                return;
                
            UnregisterLiteners();
            _actionFailed?.Invoke();
        }
    }
}
