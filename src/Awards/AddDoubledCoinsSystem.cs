/*
 * Completes the double-coins reward. When flagDoubleCoinsSuccess is set, it credits the round's
 * coins a second time, records the doubled total, then marks the collected entity with
 * flagDestroy.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Awards
{
    public class AddDoubledCoinsSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;

        public AddDoubledCoinsSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.DoubleCoinsSuccess.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagDoubleCoinsSuccess;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            AddCoins();
            ConsumeEvent(entities);
        }

        private void AddCoins()
        {
            // The round total is added again rather than recomputed, so 20 coins earned credits
            // another 20 and CoinsGainedInRound becomes 40.
            var doubledValue = _contexts.meta.coinsGainedInRound.value;

            CurrencyManager.AddCoins(doubledValue, GainSource.Default);
            _contexts.meta.ReplaceCoinsGainedInRound(doubledValue * 2);
        }

        private static void ConsumeEvent(List<MetaEntity> entities)
        {
            // SingleEntity expects exactly one collected entity in the batch.
            var entity = entities.SingleEntity();
            entity.flagDestroy = true;
        }
    }
}
