/*
 * Whenever the gameplay tutorial step component is added or removed, calls NotifyAll on the shared
 * event chain queue created by InitEventChainSystem. GameplayTutorialSystem adds it after
 * RestartRoundSystem and CompleteGameplayTutorialSystem, so their events for the same change are
 * already queued when it runs.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class FlushEventChainSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;

        public FlushEventChainSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameplayTutorialStep.AddedOrRemoved());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            _contexts.meta.gameplayTutorialEventChain.queue.NotifyAll(null);
        }
    }
}
