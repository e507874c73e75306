/*
 * Raises the UI refresh-result-panels flag once the round-finished event queue is empty in an
 * Endless round. It reacts to every replacement of the queue component but acts only when the
 * queue is empty. This way the result panels wait until everything queued, such as LevelUpSystem's
 * alerts, has left the queue.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Endless
{
    public class SetOpenPanelsFlagSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<UiEntity> _viewGroup;

        public SetOpenPanelsFlagSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _viewGroup = _contexts.ui.GetGroup(UiMatcher.AllOf(UiMatcher.EndlessResultFrame, UiMatcher.View));
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundFinishedEventQueue);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundFinishedEventQueue && entity.roundFinishedEventQueue.queue.IsEmpty;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!IsValidState())
            {
                return;
            }
            _contexts.ui.flagRefreshResultPanels = true;
        }

        /// <summary>
        /// All four conditions must hold: a game state exists, it is Endless, any new-trick
        /// tutorial is already flagged for destruction, and the round is Finished.
        /// </summary>
        protected bool IsValidState()
        {
            return _contexts.meta.hasGameState &&
                   _contexts.meta.gameState.current == GameState.Endless &&
                   (!_contexts.meta.hasNewTrickTutorial || _contexts.meta.newTrickTutorialEntity.flagDestroy) &&
                   _contexts.meta.roundState.value == RoundState.Finished;
        }
    }
}
