/*
 * Opens the powerups panel when the game is idle. Every collected meta entity passes the filter,
 * so each execution checks the state again: no talking head shown, no talking head requests
 * pending, and the round Idle. If all hold, every powerups panel entity is opened.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Endless.UI;

namespace Zalvevex
{
    public partial class OpenPowerupPanelSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<UiEntity> _panelGroup;
        readonly IGroup<MetaEntity> _messageGroup;
        readonly Contexts _contexts;

        public OpenPowerupPanelSystem(Contexts contexts) : base(contexts.meta)
        {
            _panelGroup = contexts.ui.GetGroup(UiMatcher.PowerupsPanel);
            _messageGroup = contexts.meta.GetGroup(MetaMatcher.TalkingHeadRequest);
            _contexts = contexts;
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!IsValidState())
            {
                return;
            }
            var panels = _panelGroup.GetEntities();
            foreach (var panelEntity in panels)
            {
                // The view instance must implement IPanelView, or the cast throws.
                var panel = (IPanelView) panelEntity.view.instance;
                panel.Open();
            }
        }

        protected bool IsValidState()
        {
            return !_contexts.meta.isTalkingHeadDisplayed && _messageGroup.count == 0 &&
                   _contexts.meta.roundState.value == RoundState.Idle;
        }
    }
}
