/*
 * Decides what happens when a round stops. On each round state set to Stopped, it either offers a
 * revive by setting the revive state to ModalDisplayed, or finishes the round and sets the revive
 * state to None.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{

    public class DisplayReviveModalSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private GameConfig _config;
        
        public DisplayReviveModalSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Stopped;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (IsReviveAvailable())
            {
                _contexts.meta.ReplaceReviveState(ReviveState.ModalDisplayed);
            }
            else
            {
                // The round is finished before the revive state is replaced, so listeners that see
                // None observe an already finished round.
                RoundManager.FinishRound();
                _contexts.meta.ReplaceReviveState(ReviveState.None);
            }
        }
        
        private bool IsReviveAvailable()
        {
            // All four checks must pass. Example: with a threshold of 3 and 1 revive per round,
            // Endless mode, 3 trick states done and 0 consumed revives qualifies; after one
            // consumed revive the count check fails.
            return RoundManager.TrickStatesDone >= _config.reviveConfig.trickTreshold
                   && _contexts.meta.consumedRevives.count < _config.reviveConfig.revivesPerRound
                   && _contexts.meta.gameState.current == GameState.Endless
                   && !_contexts.meta.hasNewTrickTutorial;
        }
    }
}
