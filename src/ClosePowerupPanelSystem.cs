/*
 * Closes the powerups panel as soon as a round starts running. It watches the meta round state
 * and, once it reads Running, closes every UI entity tagged as a powerups panel.
 * OpenPowerupPanelSystem does the opposite.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class ClosePowerupPanelSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<UiEntity> _panelGroup;

        public ClosePowerupPanelSystem(Contexts contexts) : base(contexts.meta)
        {
            _panelGroup = contexts.ui.GetGroup(UiMatcher.PowerupsPanel);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Running;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var panels = _panelGroup.GetEntities();
            foreach (var panelEntity in panels)
            {
                // Each panel entity's view instance must implement IPanelView, or the cast throws.
                var panel = (IPanelView) panelEntity.view.instance;
                panel.Close();
            }
        }
    }
}
