/*
 * Loads the tutorial script for the active new-trick tutorial into the semi-scripted strategy and
 * makes that strategy the trick override. It reacts both when a tutorial trick is set and when a
 * round turns Idle, so the script is applied again before each round while the tutorial lasts.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class SetTutorialScriptSystem : ReactiveSystem<MetaEntity>
    {
        GameConfig _config;
        Contexts _contexts;

        public SetTutorialScriptSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _config = config;
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Two groups with Added events, one for a tutorial being set and one for a round state
            // change; Filter narrows the round state case to Idle.
            return new Collector<MetaEntity>(
                new[] { context.GetGroup(MetaMatcher.NewTrickTutorial), context.GetGroup(MetaMatcher.RoundState) },
                new[] { GroupEvent.Added, GroupEvent.Added }
            );
        }

        protected override bool Filter(MetaEntity entity)
        {
            return
                entity.hasNewTrickTutorial ||
                (entity.hasRoundState && entity.roundState.value == RoundState.Idle);
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Idle rounds without a tutorial also reach this point, so the check is needed.
            if (!_contexts.meta.hasNewTrickTutorial) return;

            var id = _contexts.meta.newTrickTutorial.trickId;

            // A script must exist for this trick id; StartNewTrickTutorialSystem checks that one
            // exists before it sets the tutorial.
            Manager<SemiScriptedStrategy>.Instance.SetScript(_config.trickScriptConfig.GetTutorialScript(id).script);
            _contexts.meta.ReplaceTrickStrategyOverride(Manager<SemiScriptedStrategy>.Instance);
        }
    }
}
