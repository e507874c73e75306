/*
 * When a round finishes in Endless mode, converts the round's tricks and score into coins using
 * the endless award rates and credits them. It stores the amount both on TreasureDataService and
 * in the unique meta CoinsGainedInRound, which AddDoubledCoinsSystem later reads and doubles.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class AwardSCAfterEndlessRoundSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private GameConfig _config;

        [Inject] private TreasureDataService _service;

        public AwardSCAfterEndlessRoundSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _config = config;
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // In any other game state no award is given and CoinsGainedInRound keeps its previous
            // value.
            if (_contexts.meta.gameState.current != GameState.Endless)
            {
                return;
            }

            var awardByTricks = (int) RoundManager.TrickStatesDone * _config.awardsConfig.endlessSc.scPerTrick;
            var awardByScore = RoundManager.Score.Value * _config.awardsConfig.endlessSc.scPerScore;
            // The two parts are summed before rounding. For example, if the trick part is 12 and
            // the score part 7.6, the sum 19.6 rounds to 20.
            var coinsGained = Mathf.RoundToInt(awardByScore + awardByTricks);
            
            if (coinsGained > 0)
            {
                CurrencyManager.AddCoins(coinsGained, GainSource.Endless);
            }

            // A zero result is still recorded here and in CoinsGainedInRound even though no coins
            // were added.
            _service.coinGained = coinsGained;

            _contexts.meta.ReplaceCoinsGainedInRound(coinsGained);
        }
    }
}
