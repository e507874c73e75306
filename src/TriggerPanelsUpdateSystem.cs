/*
 * Declares two UI components that hold view instances, along with a reactive system. The system
 * refreshes every panel with UpdatePanels when the meta game state is added or replaced with
 * MainMenu.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Zalvevex
{
    [Ui]
    public class UpdatePanelsComponent : IComponent
    {
        public IFrameView instance;
    }

    [Ui]
    public class ViewComponent : IComponent
    {
        public IView instance;
    }


    class TriggerPanelsUpdateSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<UiEntity> _panelGroup;
        readonly Contexts _contexts;

        public TriggerPanelsUpdateSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
        {
            _panelGroup = contexts.ui.GetGroup(UiMatcher.UpdatePanels);
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(
                MetaMatcher.GameState
            );
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Only MainMenu states pass this check; entities collected for any other state are
            // dropped here.
            return entity.hasGameState && entity.gameState.current == GameState.MainMenu;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Refreshes all panels once per batch, no matter how many state entities were
            // collected.
            var panelsWithListener = _panelGroup.GetEntities();

            foreach (var e in panelsWithListener)
            {
                e.updatePanels.instance.Refresh();
            }
        }
    }
}
