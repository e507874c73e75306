/*
 * This feature holds one system that credits gems for currency purchases. On Initialize, that
 * system subscribes to the static in-app purchase event. For each purchased product id found in
 * the currency config, it adds the configured gems and reports the gain to the Unity analytics
 * manager and the game's AnalyticsManager. It runs alongside InAppPopupService, which listens to
 * the same event only to fire its callbacks. As a result, gems are credited here whether or not
 * the purchase came from that popup.
 */
using Entitas;
using Zalvevex.Common;
using UnityEngine.Analytics;
using UnityEngine.Analytics.Experimental;

namespace Zalvevex
{
    public class InAppSystem : Feature
    {
        public InAppSystem(Contexts contexts, GameConfig config)
            :base("InAppSystem")
        {
            Add(new HandleCurrencyInAppSystem(contexts, config));
        }
    }
    
    public class HandleCurrencyInAppSystem : IInitializeSystem
    {
        private GameConfig _config;
        
        public HandleCurrencyInAppSystem(Contexts contexts, GameConfig config)
        {
            _config = config;
        }
        
        public void Initialize()
        {
            // From here on, every successful purchase of any product reaches HandlePurchase.
            InAppManager.OnPurchase.Add(HandlePurchase);
        }
        
        private void HandlePurchase(string productId)
        {
            var amount = _config.inAppConfig.GetHCAmount(productId);
            // Products missing from hcInApps return 0 and are skipped, so non-currency purchases
            // add nothing.
            if(amount > 0)
            {
                 // AddGems runs before the analytics call, so the CurrencyManager.Gems balance
                 // passed below is read after this credit.
                 CurrencyManager.AddGems(amount);  
                 Manager<NewUnityAnalyticsManager>.Instance
                                                  .AcquiredCurrency("Gems",
                                                                    AcquisitionType.Premium,
                                                                    AcquisitionSource.Store,
                                                                    amount,
                                                                    CurrencyManager.Gems,
                                                                    productId);
		         Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.IN_APP_CURRENCY_GAIN, productId, amount);
		         // The same amount is logged twice, once keyed by product id and once by the
		         // amount as text.
		         Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.IN_APP_GEMS_GAIN, amount.ToString(), amount);
            }
        }
    }
}
