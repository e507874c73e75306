/*
 * Resets the round whenever the unique game state is added or replaced with Endless or
 * GamePlayTutorial, by setting the round state to Idle.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{

    public class BeginRoundSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;

        public BeginRoundSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            
            return context.CreateCollector(MetaMatcher.GameState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasGameState && (entity.gameState.current == GameState.Endless || entity.gameState.current == GameState.GamePlayTutorial);
        }

        protected override void Execute(List<MetaEntity> entities)
        {
           // Replace overwrites any round state left from an earlier round, and setting Idle
           // triggers the Idle-watching systems such as the round-start flush and the revive
           // reset.
           _contexts.meta.ReplaceRoundState(RoundState.Idle);
        }
    }
}
