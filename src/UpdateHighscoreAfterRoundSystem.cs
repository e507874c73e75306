/*
 * Calls the round state service's highscore update each time the meta round state reaches
 * Finished; the system itself checks no game state. As the last system in EndlessModeSystem, it
 * runs after the result-screen systems that read the highscore in the same frame.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.EntitasExtensions;
using Zenject;

namespace Zalvevex
{
    public class UpdateHighscoreAfterRoundSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;

        [Inject]
        RoundStateService _roundService;

        public UpdateHighscoreAfterRoundSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            _roundService.UpdateHighscore();
        }
    }
}
