/*
 * Opens or closes the AR reposition panel whenever the unique OpenRepositionPanel flag in the UI
 * context is set or cleared. It reads the flag's current value when it runs, ignores the collected
 * entities, and drives the view of the single panel entity.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.AR
{
    public class HandleArRepositionPanelSystem : ReactiveSystem<UiEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<UiEntity> _repositionGroup;

        public HandleArRepositionPanelSystem(Contexts contexts) : base(contexts.ui)
        {
            _contexts = contexts;

            _repositionGroup = _contexts.ui.GetGroup(UiMatcher.ARRepositionPanel);
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context)
        {
            // AddedOrRemoved catches both opening and closing; Added alone would never close the
            // panel.
            return context.CreateCollector(UiMatcher.OpenRepositionPanel.AddedOrRemoved());
        }

        protected override bool Filter(UiEntity entity)
        {
            return true;
        }

        protected override void Execute(List<UiEntity> entities)
        {
            // Expects exactly one entity with ARRepositionPanel; Entitas throws if the group holds
            // more than one.
            var entity = _repositionGroup.GetSingleEntity();
            // The flag is read at run time, so if it is set and then cleared within one frame, the
            // panel only closes.
            if (_contexts.ui.flagOpenRepositionPanel)
            {
                entity.aRRepositionPanel.instance.Open();
            }
            else
            {
                entity.aRRepositionPanel.instance.Close();
            }
        }
    }
}
