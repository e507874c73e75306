/*
 * Records an analytics purchase event for each currency conversion once its outcome is known. It
 * fires when an entity holds both ConvertCurrencyRequest and PurchaseStatus, which
 * ConvertCurrencySystem produces by adding the status to a request. The pack is looked up again by
 * id and passed to AnalyticsService.CreatePurchase.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Analytics
{
    public class CollectConvertCurrencyEventSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly AnalyticsService _analyticsService;

        private readonly GameConfig _config;

        public CollectConvertCurrencyEventSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // With AllOf, the entity enters the group and is collected when the second of the two
            // components is added.
            return context.CreateCollector(MetaMatcher.AllOf(MetaMatcher.ConvertCurrencyRequest,
                MetaMatcher.PurchaseStatus));
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasConvertCurrencyRequest && entity.hasPurchaseStatus;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            foreach (var entity in entities)
            {
                // GetScPackById throws when the id is not in the config.
                var scPack = _config.currencyConfig.GetScPackById(entity.convertCurrencyRequest.packId);

                // Coins are the content bought and gems the paying currency. Quantity is the
                // pack's scValue and cost its hcPrice, logged for completed and failed attempts
                // alike.
                _analyticsService.CreatePurchase(
                    TreasureDataConsts.currencyExchange,
                    CurrencyType.Coins.ToString(),
                    TreasureDataConsts.currencyExchange,
                    CurrencyType.Gems.ToString(),
                    scPack.scValue,
                    scPack.hcPrice,
                    entity.purchaseStatus.value
                );
            }
        }
    }
}
