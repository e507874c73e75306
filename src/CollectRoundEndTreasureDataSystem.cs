using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Records a round-end analytics event when an Endless round finishes, if the config enables
    /// it. Runs after the experience and coin systems have filled the service's round counts.
    /// </summary>
    public class CollectRoundEndTreasureDataSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly GameConfig _config;

        [Inject] readonly TreasureDataService _service;

        public CollectRoundEndTreasureDataSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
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
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_config.analyticsConfig.roundEndEnabled || _contexts.meta.gameState.current != GameState.Endless)
            {
                return;
            }

            // Copied, because the service refills the same dictionary on its next call.
            var columns = new Dictionary<string, object>(_service.GetRoundEndColumns());
            _contexts.meta.CreateEntity().AddTreasureDataEvent(columns);
        }
    }
}
