/*
 * Marks the new-trick tutorial as ready when the player level is set while a round is finished.
 * The flag is only a signal: StartNewTrickTutorialSystem consumes it at the next Idle round and
 * chooses the trick.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class CheckNewTrickTutorialSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        GameConfig _config;

        public CheckNewTrickTutorialSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.PlayerLevel.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasPlayerLevel;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Assumes the meta context has a round state. A level change outside a finished round
            // is dropped, not kept for later.
            if (_contexts.meta.roundState.value != RoundState.Finished) return;
            _contexts.meta.isNewTrickTutorialReady = true;
        }
    }
}
