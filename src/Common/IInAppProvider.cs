/*
 * In-app purchase contract keyed by a product id string; a price is available as a float, a code
 * and a formatted string.
 */
namespace Zalvevex.Common
{
    public interface IInAppProvider
    {
        void Initialize();
        void BuyInApp(string productId);
        bool IsBought(string productId);

        float GetPrice(string productId);

        string GetPriceCode(string productId);

        string GetPriceString(string productId);
        void RestorePurchases();
    }
}
