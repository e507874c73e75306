/*
 * Analytics component describing one purchase: content type and id, bundle, paying currency,
 * quantity, cost, status and an optional receipt, filled in that order by
 * AnalyticsService.CreatePurchase.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Analytics]
    public class PurchaseEventComponent : IComponent
    {
        public string contentType;
        public string contentId;
        public string bundle_id;
        public string purchasingCurrency;
        public int quantityBought;
        public float cost;
        public PurchaseStatus status;
        public string receipt;
    }
}
