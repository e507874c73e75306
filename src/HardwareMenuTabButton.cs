/*
 * Hardware button for a main menu tab. When panel transitions are unlocked it locks them, then
 * asks the player to confirm quitting if its panel already has focus, or requests a switch to its
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common;
using Zalvevex.Network;
using Zalvevex.Common.GUI;

namespace Zalvevex
{
	public class HardwareMenuTabButton : HardwareButton
	{
		public MainMenuPanels basePanel;
		/// <summary>
		/// Static, so the most recently injected switcher is shared by every instance.
		/// </summary>
		static MenuSwitcherService _menuSwitcher;

		[Zenject.Inject]
		protected void Inject(MenuSwitcherService menuSwitcher)
		{
			_menuSwitcher = menuSwitcher;
		}

		protected override void Clicked()
		{
			if (!PanelManager.TransitionsLocked)
			{
				PanelManager.TransitionsLocked = true;

				// if we are in current panel, show "Exit game?" window
				if (TabPanelsContainer.currentlyFocusedPanel == (int)basePanel)
				{
					var window = ModalManager.PushWindow();
					var windowParams = new ModalWindowParams
					{
						Header = LocalizationManager.GetLocalizedText("Confirm_Exit_header"),
						Content = LocalizationManager.GetLocalizedText("Confirm_Exit_content"),
						Position = TextAnchor.MiddleCenter,
						CloseEnable = false,
					};

					// Yes saves persistent storage before quitting; No has no action and uses the
					// blue flat button sprite.
					window.Show(windowParams, new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"), () =>
					{
						PersistentStorage.Save();
						Application.Quit();
					}, null, false), new ButtonSetUp(LocalizationManager.GetLocalizedText("NO"), null, SpriteDictionary.GetById("ButtonFlatBlue")));
				}
				// if we are in other panel, switch to that panel
				else
				{
					_menuSwitcher.MenuSwitchRequest(basePanel);
				}
			}
		}
	}
}
