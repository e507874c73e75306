/*
 * Turns menu requests into unique components: a main-menu panel on the ui context and a shop
 * section on the meta context, which the menu systems react to.
 */
namespace Zalvevex
{
	public class MenuSwitcherService
	{
		private readonly Contexts _contexts;

		public MenuSwitcherService(Contexts contexts)
		{
			_contexts = contexts;
		}

		public void MenuSwitchRequest(MainMenuPanels panel)
		{
			_contexts.ui.ReplaceSwitchMainMenu(panel);
		}

		public void ScrollShopPanelRequest(ShopSections section)
        {
			_contexts.meta.ReplaceScrollShopPanel(section);
        }
	}
}
