/*
 * Defers the closing tutorial message until the round ends. At the EndMessage step of the endless
 * powerup tutorial, it pushes ShowMessage onto the meta round-finished event queue. When that
 * event runs, it shows the finish message, advances the step and then lets the queue continue.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class ShowEndMessageSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public ShowEndMessageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            // The queue is read from the meta singleton, so the RoundFinishedEventQueue component
            // must already exist.
            EventChainQueue queue = _contexts.meta.roundFinishedEventQueue.queue;
            queue.Push(new EventChainQueue.ChainedEvent(ShowMessage));
            // Replacing the component with the same queue object fires a component change, so
            // systems watching the queue see the push.
            _contexts.meta.ReplaceRoundFinishedEventQueue(queue);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.powerupTutorialStep.step == PowerupTutorialStep.EndMessage;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector
                (
                    MetaMatcher.PowerupTutorialStep
                );
        }

        /// <summary>
        /// completed must be called so the event chain moves on. It runs after the advance, so the
        /// new step is already set when the next event starts.
        /// </summary>
        private void ShowMessage(System.Action completed)
        {
            TalkingHeadManager.Show("powerup_tutorial_finish", () =>
            {
                _powerupTutorialService.AdvanceTutorialStep();
                completed();
            });
        }
    }
}
