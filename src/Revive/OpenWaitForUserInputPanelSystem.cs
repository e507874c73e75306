/*
 * Also reacting to the revive state becoming Countdown, pushes the panel held by the unique
 * wait-for-input component if one is present. ReviveWaitForUserInputSystem pops the same panel on
 * the first press.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.Revive
{

    public class OpenWaitForUserInputPanelSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        
        public OpenWaitForUserInputPanelSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ReviveState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasReviveState && entity.reviveState.current == ReviveState.Countdown;
        }

        protected override void Execute(List<MetaEntity> entities)
        {

            if( !_contexts.ui.hasReviveWaitForUserInputPanel )
            {
                return;
            }
            
            // The panel reference is the one ReviveWaitForUserInputPanel stored when it was
            // injected.
            _contexts.ui.reviveWaitForUserInputPanel.panel.Push( );
        }
    }
}
