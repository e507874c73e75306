/*
 * Reactive meta system that, on each switch to the main menu, locks or unlocks the social panel
 * according to the player's level. It only acts once the player level is known.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.LockSocialPanel
{
    public class LockSocialPanelMainSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        private readonly LockSocialPanelConfig _config;
        private readonly IGroup<UiEntity> _group;
        public LockSocialPanelMainSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _config = config.lockSocialPanelConfig;
            _contexts = contexts;
            _group = _contexts.ui.GetGroup(UiMatcher.LockSocialPanelPanel);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return _contexts.meta.hasPlayerLevel
                   && entity.hasGameState
                   && entity.gameState.current == GameState.MainMenu;
        }

        protected override void Execute(List<MetaEntity> entities)
        {       
            // If unlockLevel is 5, level 3 opens the lock, and level 5 or above closes it.
            if(_contexts.meta.playerLevel.value < _config.unlockLevel)
                _group.GetEntities()[0].lockSocialPanelPanel.instance.Open();
            else
                _group.GetEntities()[0].lockSocialPanelPanel.instance.Close();
        }
    }  
}
