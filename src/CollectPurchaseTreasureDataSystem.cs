using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Turns each purchase recorded in the analytics context into an analytics event and then
    /// destroys the purchase entity.
    /// </summary>
    public class CollectPurchaseTreasureDataSystem : ReactiveSystem<AnalyticsEntity>
    {
        readonly Contexts _contexts;

        [Inject] readonly TreasureDataService _service;

        public CollectPurchaseTreasureDataSystem(Contexts contexts) : base(contexts.analytics)
        {
            _contexts = contexts;
        }

        protected override ICollector<AnalyticsEntity> GetTrigger(IContext<AnalyticsEntity> context)
        {
            return context.CreateCollector(AnalyticsMatcher.PurchaseEvent);
        }

        protected override bool Filter(AnalyticsEntity entity)
        {
            return entity.hasPurchaseEvent;
        }

        protected override void Execute(List<AnalyticsEntity> entities)
        {
            foreach (var entity in entities)
            {
                var p = entity.purchaseEvent;
                var columns = _service.GetPurchaseColumns(p.contentType, p.contentId, p.bundle_id,
                    p.purchasingCurrency, p.quantityBought, p.cost, p.status, p.receipt);
                // Copied, because the service refills the same dictionary on its next call.
                _contexts.meta.CreateEntity().AddTreasureDataEvent(new Dictionary<string, object>(columns));
                entity.Destroy();
            }
        }
    }
}
