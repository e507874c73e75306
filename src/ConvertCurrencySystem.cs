/*
 * Carries out gem-to-coin conversion requests. For each request it looks up the pack, charges its
 * gem price through CurrencyManager and, on success, adds its coins. The outcome is attached as
 * PurchaseStatus, which CollectConvertCurrencyEventSystem logs, and every processed request gets
 * flagDestroy.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class ConvertCurrencySystem : ReactiveSystem<MetaEntity>
    {
        private readonly GameConfig _config;
    
        public ConvertCurrencySystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ConvertCurrencyRequest);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasConvertCurrencyRequest;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            foreach (var entity in entities)
            {
                ProcessRequest(entity);
            }
        }

        private void ProcessRequest(MetaEntity entity)
        {
            var scPack = _config.currencyConfig.GetScPackById(entity.convertCurrencyRequest.packId);
            
            // For example, a pack with hcPrice 10 and scValue 500 costs 10 gems and grants 500
            // coins. If MakePurchase refuses, no coins are added and the status is NotEnoughMoney.
            if (CurrencyManager.MakePurchase(new Price{gems = scPack.hcPrice}))
            {
                CurrencyManager.AddCoins(scPack.scValue, GainSource.Default);
                entity.AddPurchaseStatus(PurchaseStatus.Completed);

            }
            else
            {
                entity.AddPurchaseStatus(PurchaseStatus.NotEnoughMoney);
            }

            entity.flagDestroy = true;
        }
    }
}
