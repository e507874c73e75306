/*
 * Groups the menu systems, which run in the order added: panel switching, interstitial-ad
 * unblocking on switch, then shop scrolling.
 */
using Zenject;

namespace Zalvevex
{
	public class MenuSwitcherSystem : Feature
    {
        public MenuSwitcherSystem(Contexts contexts, GameConfig config) : base("Menu Switcher System")
		{
			Add(new SwitchMainMenuPanelSystem(contexts, config));
			Add(new UnblockInterstitialAdOnMainMenuSwitchSystem(contexts, config));
			Add(new ScrollShopPanelSystem(contexts, config));
        }
    }
}
