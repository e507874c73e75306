/*
 * Switches every main-menu switcher to the requested panel when a switch request arrives while the
 * game is in the main menu state. Choosing the Social panel also clears the interstitial-ad block
 * flag.
 */
using Entitas;

namespace Zalvevex
{
	class SwitchMainMenuPanelSystem : ReactiveSystem<UiEntity>
    {
		private readonly IGroup<UiEntity> _panelGroup;
		private readonly Contexts _contexts;

		public SwitchMainMenuPanelSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.ui)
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
            // Requests made outside the main menu state are filtered out and not replayed later.
            return entity.hasSwitchMainMenu
                && _contexts.meta.hasGameState
                && _contexts.meta.gameState.current == GameState.MainMenu;
        }

        protected override void Execute(System.Collections.Generic.List<UiEntity> entities)
        {
            UiEntity[] panels = _panelGroup.GetEntities();

			for (int i = 0; i < panels.Length; i++)
            {
				UiEntity panel = panels[i];

				// The panel enum is passed as its int value.
				panel.mainMenuSwitcher.instance.SwitchTo((int) _contexts.ui.switchMainMenu.panel);
			}
			
			if(_contexts.ui.switchMainMenu.panel == MainMenuPanels.Social)
            {
				_contexts.meta.flagBlockInterstitialAd = false;
			}			
        }
    }
}
