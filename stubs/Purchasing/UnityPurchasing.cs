// Stand-in for Unity IAP (UnityEngine.Purchasing; not available here). The store answers UNPAID:
// every purchase fails with StandInStore.FailureReason, unless a test's own call to
// StandInStore.CompleteNextPurchaseForTest(productId) completes the next purchase of that product.
// Only tests may call that method; the game and the host never do. Callbacks run at once. Prices come from a settings file.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, bool available)
        {
            this.definition = definition;
            availableToPurchase = available;
            decimal price;
            StandInStore.Prices.TryGetValue(definition.id, out price);
            // The price string is the settings price with two decimals and the currency code after
            // it (0.99 becomes "0.99 USD"), not a string localized by a store; a product with no
            // settings price shows "0.00".
            metadata = new ProductMetadata { localizedPriceString = price.ToString("0.00", CultureInfo.InvariantCulture) + " " + StandInStore.CurrencyCode };
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
    }

    public class ProductCollection
    {
        internal readonly Product[] All;

        internal ProductCollection(Product[] products)
        {
            All = products;
        }

        public Product WithID(string id)
        {
            return All.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        /// <summary>
        /// Both module arguments are ignored here; the builder only gathers the product definitions
        /// added to it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Every added product is made available, and the listener is called before Initialize
            // returns, whereas Unity IAP answers later, once the store has replied.
            var controller = new StandInStore.Controller(listener, builder.Products.Select(d => new Product(d, true)).ToArray());
            if (controller.products.All.Length == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(controller, new StandInStore.Extensions());
        }
    }

    // The store's settings and the one test hook.
    public static class StandInStore
    {
        public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();
        public static string CurrencyCode = "USD";
        public static PurchaseFailureReason FailureReason = PurchaseFailureReason.PaymentDeclined;

        static readonly List<string> _toComplete = new List<string>();

        // The prices of the products, from a settings file: {"currency": "USD", "prices": {"productId": 0.99}}.
        public static void LoadPrices(string jsonPath)
        {
            var data = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(jsonPath));
            Prices.Clear();
            foreach (var price in (Newtonsoft.Json.Linq.JObject)data["prices"])
            {
                Prices[price.Key] = (decimal)price.Value;
            }
            CurrencyCode = (string)data["currency"] ?? CurrencyCode;
        }

        // Tests only: the next purchase of productId is paid.
        public static void CompleteNextPurchaseForTest(string productId)
        {
            _toComplete.Add(productId);
        }

        internal class Extensions : IExtensionProvider
        {
        }

        internal class Controller : IStoreController
        {
            readonly IStoreListener _listener;

            public Controller(IStoreListener listener, Product[] products)
            {
                _listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable), false));
            }

            void InitiatePurchase(Product product)
            {
                if (!product.availableToPurchase)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (_toComplete.Remove(product.definition.id))
                {
                    // The returned PurchaseProcessingResult is ignored, so Pending leaves nothing
                    // open here, unlike Unity IAP, which holds the transaction until it is
                    // confirmed.
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Debug.Log("Purchase of " + product.definition.id + " failed: " + FailureReason);
                    _listener.OnPurchaseFailed(product, FailureReason);
                }
            }
        }
    }
}
