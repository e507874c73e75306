/*
 * Plays the kicker's happy animation immediately when the new-trick tutorial entity is flagged for
 * destruction in Endless mode. It watches the same component pair as CompletedMessageSystem but
 * calls the animation directly instead of queuing it.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class HappyAnimationSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;

        public HappyAnimationSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.AllOf(
                MetaMatcher.NewTrickTutorial,
                MetaMatcher.Destroy
            ));
        }

        protected override bool Filter(MetaEntity entity)
        {
            // The AllOf trigger already guarantees both components at collection time.
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (_contexts.meta.gameState.current != GameState.Endless) return;
            Manager<KickerController>.Instance.TriggerHappyAnimation();
        }
    }
}
