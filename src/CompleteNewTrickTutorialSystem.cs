/*
 * Ends the new-trick tutorial when a round finishes and its semi-scripted strategy is completed.
 * It reacts to RoundState becoming Finished. When a tutorial is active, it flags the tutorial
 * entity for destruction and drops the trick strategy override, and that flag is what the systems
 * watching NewTrickTutorial plus Destroy react to.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    public class CompleteNewTrickTutorialSystem : ReactiveSystem<MetaEntity>
    {
        GameConfig _config;
        Contexts _contexts;

        public CompleteNewTrickTutorialSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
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
            // No active tutorial means nothing to close; FailFeedbackSystem makes the same check
            // on the same trigger.
            if (!_contexts.meta.hasNewTrickTutorial) return;

            // FailFeedbackSystem acts only while this is false, so each finished round gets either
            // feedback or completion.
            if (Manager<SemiScriptedStrategy>.Instance.IsCompleted)
            {
                _contexts.meta.newTrickTutorialEntity.flagDestroy = true;
                _contexts.meta.RemoveTrickStrategyOverride();
            }
        }
    }
}
