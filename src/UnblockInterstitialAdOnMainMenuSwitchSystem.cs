/*
 * Clears the interstitial-ad block flag when a main-menu switch to the Social panel is requested
 * in the main menu state. It has the same trigger and filter as SwitchMainMenuPanelSystem and runs
 * after it in the menu feature.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
	class UnblockInterstitialAdOnMainMenuSwitchSystem : ReactiveSystem<UiEntity>
    {
		private readonly IGroup<UiEntity> _panelGroup;
        private readonly Contexts _contexts;

        public UnblockInterstitialAdOnMainMenuSwitchSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.ui)
        {
			_panelGroup = contexts.ui.GetGroup(UiMatcher.MainMenuSwitcher);
            _contexts = contexts;
		}

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context)
        {
            return context.CreateCollector(UiMatcher.SwitchMainMenu);
        }

        protected override bool Filter(UiEntity entity)
        {
            // Requests made outside the main menu state are dropped without effect.
            return entity.hasSwitchMainMenu
				&& _contexts.meta.hasGameState
				&& _contexts.meta.gameState.current == GameState.MainMenu;
        }

        protected override void Execute(System.Collections.Generic.List<UiEntity> entities)
        {
            if(_contexts.ui.switchMainMenu.panel == MainMenuPanels.Social)
            {
                _contexts.meta.flagBlockInterstitialAd = false;
            }

        }
    }
}
