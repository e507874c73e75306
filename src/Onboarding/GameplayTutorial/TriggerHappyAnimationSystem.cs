/*
 * Adds the kicker's happy animation to the gameplay tutorial event chain each time a tutorial step
 * component is removed. The method group is enqueued directly, so it receives the same completion
 * callback as the other chain actions. The queue is then written back to the meta context.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class TriggerHappyAnimationSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;

        public TriggerHappyAnimationSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameplayTutorialStep.Removed());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // The queue is changed in place, and the Replace below is what signals the change.
            var chain = _contexts.meta.gameplayTutorialEventChain.queue;
            chain.Enqueue(Manager<KickerController>.Instance.TriggerHappyAnimation);
            _contexts.meta.ReplaceGameplayTutorialEventChain(chain);
        }
    }
}
