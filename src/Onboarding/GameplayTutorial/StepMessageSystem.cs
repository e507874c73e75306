/*
 * Queues a talking-head message whenever the gameplay tutorial step changes. The message pairs the
 * finished text of the previous step with the intro text of the current one. The texts go into a
 * reused list, and a deferred action goes on the shared gameplayTutorialEventChain queue, which is
 * then written back to the context.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class StepMessageSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        List<string> _messages;

        [Inject]
        OnboardingService _util;

        public StepMessageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            // Capacity two covers at most one finished message and one intro message.
            _messages = new List<string>(2);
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
            var prev = _util.GetPrevGameplayTutorialStep();
            var next = _util.GetCurrentGameplayTutorialStep();

            // The queued action reads this list when it runs, not when it is queued, so a later
            // Execute before that point changes what it shows.
            _messages.Clear();
            // Either step may be null, for example when there is no previous step, and its text is
            // then left out.
            if (prev != null) _messages.Add(prev.finishedMessage);
            if (next != null) _messages.Add(next.introMessage);

            var chain = _contexts.meta.gameplayTutorialEventChain.queue;
            chain.Enqueue(completed =>
            {
                TalkingHeadManager.Show(_messages, completed);
            });

            _contexts.meta.ReplaceGameplayTutorialEventChain(chain);
        }
    }
}
