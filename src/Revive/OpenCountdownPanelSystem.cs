/*
 * When the revive state becomes Countdown, refreshes the revive countdown panel registered in the
 * UI context, which pushes it and starts its count from 3 to 1. Unlike the revive modal, it does
 * not wait for the kicker's idle pose.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Revive
{

    public class OpenCountdownPanelSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        
        public OpenCountdownPanelSystem(Contexts contexts) : base(contexts.meta)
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

            // If no countdown panel has registered its view, the state change is ignored.
            if( !_contexts.ui.isReviveCountdownPanel )
            {
                return;
            }
            
            var panel = (IFrameView)_contexts.ui.reviveCountdownPanelEntity.view.instance;
            panel.Refresh( );
        }
    }

}
