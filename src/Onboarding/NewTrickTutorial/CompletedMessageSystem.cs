/*
 * Queues a completion message when the new-trick tutorial entity is flagged for destruction in
 * Endless mode. CompleteNewTrickTutorialSystem sets that flag. This system pushes a talking-head
 * action onto the round-finished event queue and writes the queue back, and HappyAnimationSystem
 * reacts to the same pair of components.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class CompletedMessageSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        public CompletedMessageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Both components must be present, so setting the destroy flag on the tutorial entity
            // is the trigger.
            return context.CreateCollector(MetaMatcher.AllOf(
                MetaMatcher.NewTrickTutorial,
                MetaMatcher.Destroy
            ));
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Checked again because the entity may change between collection and execution.
            return entity.hasNewTrickTutorial && entity.flagDestroy;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (_contexts.meta.gameState.current != GameState.Endless) return;

            var chain = _contexts.meta.roundFinishedEventQueue.queue;
            chain.Push(ShowMessage);
            _contexts.meta.ReplaceRoundFinishedEventQueue(chain);
        }

        protected void ShowMessage(Action completed)
        {
            // Passes completed through to the talking head.
            TalkingHeadManager.Show("new_trick_tutorial_completed_message", completed);
        }
    }
}
