/*
 * Reacts in the meta context when the game state or the onboarding state is set. It keeps entities
 * that entered Endless or the stall-trick tutorial step, then checks the context itself for the
 * Endless game state.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.StallTrickTutorial
{
    public class ShowMessageSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;

        public ShowMessageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Two groups with Added events, so either state change collects the entity.
            return new Collector<MetaEntity>(
                new[] { context.GetGroup(MetaMatcher.GameState), context.GetGroup(MetaMatcher.OnboardingState) },
                new[] { GroupEvent.Added, GroupEvent.Added }
            );
        }

        protected override bool Filter(MetaEntity entity)
        {
            return
                (entity.hasGameState && entity.gameState.current == GameState.Endless) ||
                (entity.hasOnboardingState && entity.onboardingState.value == OnboardingState.StallTrickTutorial);
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // The game state must be present and Endless; an onboarding-state change alone does
            // not pass this check.
            if (!_contexts.meta.hasGameState || _contexts.meta.gameState.current != GameState.Endless) return;
        }
    }
}
