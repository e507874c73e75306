/*
 * Turns purchase reports into analytics entities. Each CreatePurchase call creates a new entity in
 * the analytics context carrying a PurchaseEvent with the given values, and the receipt defaults
 * to null.
 */
namespace Zalvevex
{
    public class AnalyticsService
    {
        private Contexts _contexts;

        protected AnalyticsService(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void CreatePurchase(string contentType, string contentId, string bundleId, string purchasingCurrency,
            int quantityBought, float cost, PurchaseStatus status, string receipt = null)
        {
            _contexts.analytics.CreateEntity().AddPurchaseEvent(contentType, contentId, bundleId, purchasingCurrency,
                quantityBought, cost, status, receipt);
        }
    }
}
