/*
 * When the revive state becomes ModalDisplayed, waits for the kicker's idle pose and then
 * refreshes the revive panel registered in the UI context, which pushes it on screen.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    
    public class OpenReviveModalSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        
        public OpenReviveModalSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }
        
        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ReviveState);
        }
        
        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasReviveState && entity.reviveState.current == ReviveState.ModalDisplayed;
        }
        
        protected override void Execute(List<MetaEntity> entities)
        {

            // If no revive panel has registered its view, the state change is ignored and not
            // retried.
            if (!_contexts.ui.isRevivePanel)
            {
                return;
            }
            
            // The only view flagged as the revive panel here is RevivePanel, whose Refresh pushes
            // it.
            var panel = (IFrameView)_contexts.ui.revivePanelEntity.view.instance;
            Manager<KickerController>.Instance.WaitForIdlePose(panel.Refresh);
        }
    }
}
