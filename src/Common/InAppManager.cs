using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace Zalvevex.Common
{
    /// <summary>
    /// Store front for the configured in-app products and the remove-ads offer. Purchase results arrive through the
    /// static events, with the product id; a store that is not ready fails every purchase.
    /// Whether the player has paid is kept in the save (tbs.isPayingUser), written with every save.
    /// </summary>
    public class InAppManager : Manager<InAppManager>, IStoreListener, IGameRestart
    {
        const string PayingUserKey = "tbs.isPayingUser";
        // RemoveAdsManager's store code: the remove-ads offer, bought once.
        const string RemoveAdsProductId = "com.zalvevexinteractive.kickerinhoworld.disableads";

        public static BetterEvent<string> OnPurchase = new BetterEvent<string>();
        public static BetterEvent<string> OnPurchaseFailed = new BetterEvent<string>();

        [Inject]
        GameConfig _config;

        IStoreController _controller;

        protected override void Initialize()
        {
            base.Initialize();

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var inApp in _config.inAppConfig.hcInApps)
            {
                builder.AddProduct(inApp.productId, ProductType.Consumable);
            }
            builder.AddProduct(RemoveAdsProductId, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
            PersistentStorage.Saving.Add(SavePayingUser);
        }

        protected override void OnDestroy()
        {
            PersistentStorage.Saving.Remove(SavePayingUser);
            base.OnDestroy();
        }

        public void OnGameRestart()
        {
            // The restarted game's InAppSystem adds its handler anew and never removes the old one: the events start empty.
            OnPurchase = new BetterEvent<string>();
            OnPurchaseFailed = new BetterEvent<string>();
        }

        void SavePayingUser()
        {
            PersistentStorage.SetBool(PayingUserKey, PersistentStorage.GetBool(PayingUserKey));
        }

        public void BuyInApp(string productId)
        {
            if (_controller == null)
            {
                OnPurchaseFailed.Invoke(productId);
                return;
            }
            _controller.InitiatePurchase(productId);
        }

        /// <summary>
        /// The store's localized price, or an empty string while the store is not ready.
        /// </summary>
        public string GetPriceString(string productId)
        {
            var product = _controller != null ? _controller.products.WithID(productId) : null;
            return product != null ? product.metadata.localizedPriceString : string.Empty;
        }

        void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
        }

        void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("In-app store not available: " + error);
        }

        PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs e)
        {
            PersistentStorage.SetBool(PayingUserKey, true);
            OnPurchase.Invoke(e.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }

        void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            OnPurchaseFailed.Invoke(product.definition.id);
        }
    }
}
