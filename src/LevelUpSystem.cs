/*
 * Queues level-up feedback when a round finishes and ExperienceManager allows a level-up. It adds
 * a level-up alert to the round-finished event queue, then one award alert for each trick it
 * unlocks. After each enqueue it replaces the queue component so that the change fires its events.
 * SetOpenPanelsFlagSystem waits until that queue is empty.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zalvevex.EntitasExtensions;
using Zenject;

namespace Zalvevex
{
    public class LevelUpSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        GameConfig _config;

        [Inject]
        TricksService _tricksService;

        public LevelUpSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!ExperienceManager.CanLevelUp)
            {
                return;
            }

            var queue = _contexts.meta.roundFinishedEventQueue.queue;
            queue.Enqueue(new EventChainQueue.ChainedEvent(ShowLevelUpPopup));
            // Replacing the component with the same queue instance still notifies the collectors
            // that watch it.
            _contexts.meta.ReplaceRoundFinishedEventQueue(queue);

            EnqueueTrickAlerts();
        }

        /// <summary>
        /// The alert receives the chain's completion callback, so the next queued event can follow
        /// once the alert is done.
        /// </summary>
        void ShowLevelUpPopup(System.Action completed)
        {
            ShrekinhioAlertManager.Instance.ShowAlert(new LevelUpAlert(), completed);
        }

        void EnqueueTrickAlerts()
        {
            // Tricks are unlocked up to the level being reached. At level 4, any locked trick that
            // requires level 5 or lower is unlocked.
            var nextLevel = ExperienceManager.Level + 1;
            foreach (var trick in _config.trickConfig.Tricks)
            {
                if (trick.RequiredLevel <= nextLevel && !_tricksService.IsTrickUnlocked(trick.TrickHash, false))
                {
                    _tricksService.UnlockTrick(trick.TrickHash);

                    var queue = _contexts.meta.roundFinishedEventQueue.queue;
                    queue.Enqueue(new EventChainQueue.ChainedEvent(
                        (callback) => { ShrekinhioAlertManager.Instance.ShowAlert(new TrickAward(trick, "level up"), callback); }));
                    _contexts.meta.ReplaceRoundFinishedEventQueue(queue);
                }
            }
        }
    }
}
