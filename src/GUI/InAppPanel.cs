/*
 * Hosts the premium store panel and the "not enough currency" flows that any code can reach
 * through static methods. Initialize stores the live panel in a static field, and injection fills
 * two static services, so Show, ShowAlert and the shop switches work only after both have run.
 * PurchaseOrShow is the usual entry point: it tries the purchase, reports the outcome through one
 * of two callbacks and, on failure, opens a modal. The modal's YES button leads to a shop switch,
 * which returns to the main menu and opens the matching shop section.
 */
using UnityEngine;
using Zenject;
using UnityEngine.UI;
using DG.Tweening;
using Zalvevex.Common;
using System;
using Zalvevex.Common.GUI;
using UnityEngine.SceneManagement;
using Zalvevex.GUI;

namespace Zalvevex.GUI
{
	public class InAppPanel : BlurredPanel
	{

		[SerializeField]
		protected FloatingAlert _alertPrefab;

		private RectTransform _alertTransform;


		/// <summary>
		/// Set in Initialize; every static entry point dereferences it, so it must be set before
		/// any of them is called.
		/// </summary>
		private static InAppPanel _instance;

		/// <summary>
		/// These are static but filled through instance injection, so the most recently injected
		/// panel supplies the services for all the static calls.
		/// </summary>
		private static GameStateService _gameStateService;
		private static MenuSwitcherService _menuSwitcher;

		[Inject]
		protected void Inject(MenuSwitcherService menuSwitcher, GameStateService gameState)
		{
			_menuSwitcher = menuSwitcher;
			_gameStateService = gameState;
		}

		public override void Initialize (PanelManager manager)
		{
			base.Initialize (manager);

			_instance = this;
		}

		public static void Show()
		{
			Manager<NewUnityAnalyticsManager>.Instance.ShopShow(UnityEngine.Analytics.Experimental.StoreType.Premium);
			
			_instance.Push();
		}

		/// <summary>
		/// Takes a pooled alert rather than a new instance and shows the no-coins or no-gems text
		/// next to the button that was pressed.
		/// </summary>
		public static void ShowAlert(bool coins, RectTransform clickedButton)
		{
			var go = ObjectPoolManager.CreatePooled(_instance._alertPrefab.gameObject);

			var alert = go.GetComponent<FloatingAlert>();

			alert.Show(LocalizationManager.GetLocalizedText(coins ? "store_no_coins" : "store_no_gems"), clickedButton);
		}

		/// <summary>
		/// The purchaseNotMade callback runs before the modal opens. Any gem cost picks the
		/// hard-currency modal: a price of 5 gems and 100 coins asks about gems, while 0 gems asks
		/// about coins.
		/// </summary>
		public static void PurchaseOrShow(Price price, Action purchaseMade, Action purchaseNotMade)
		{
			if(CurrencyManager.MakePurchase(price))
			{
				purchaseMade();
				return;
			}

			purchaseNotMade();

			DisplayModal(price.gems > 0);
		}

		/// <summary>
		/// The header and the YES target both follow hardCurrency, so a gems modal always leads to
		/// the gems section. NO is built without an action.
		/// </summary>
		public static void DisplayModal(bool hardCurrency = true)
		{
			ButtonSetUp btnSetUp;
			if (hardCurrency)
			{
				btnSetUp = new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"), SwitchToHCShop);
			}
			else
			{
				btnSetUp = new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"), SwitchToSCShop);
			}

			ModalManager.PushWindow().Show(
				new ModalWindowParams()
				{
					Header = LocalizationManager.GetLocalizedText(hardCurrency ? "store_no_gems" : "store_no_coins"),
					Content = LocalizationManager.GetLocalizedText("switch_to_shop")
				},

				new ButtonSetUp(LocalizationManager.GetLocalizedText("NO")),

				btnSetUp
				);
		}

		/// <summary>
		/// Closes the modal first, moves to the main menu only if the game is elsewhere, then asks
		/// for the Shop panel and scrolls it to the gems section.
		/// </summary>
		private static void SwitchToHCShop()
		{
			Zalvevex.Common.GUI.ModalManager.CloseCurrentModal();

			if (_gameStateService.CurrentState != GameState.MainMenu)
			{
				_gameStateService.SetState(GameState.MainMenu);
			}

			
			_menuSwitcher.MenuSwitchRequest(MainMenuPanels.Shop);
			_menuSwitcher.ScrollShopPanelRequest(ShopSections.gems);
		}

		/// <summary>
		/// Same steps as SwitchToHCShop, but it scrolls to the coins section.
		/// </summary>
		private static void SwitchToSCShop()
		{
			Zalvevex.Common.GUI.ModalManager.CloseCurrentModal();

			if (_gameStateService.CurrentState != GameState.MainMenu)
			{
				_gameStateService.SetState(GameState.MainMenu);
			}

			_menuSwitcher.MenuSwitchRequest(MainMenuPanels.Shop);
			_menuSwitcher.ScrollShopPanelRequest(ShopSections.coins);
		}
	}
}
