/*
 * Static helper that opens a modal offering coin-priced packs of a powerup. Show builds the
 * header, content and image from localization and sprite keys derived from the id, adds one button
 * per config pack with that id, and raises Showed. Closing the modal raises Hide, and buying
 * raises PurchaseMade. The config arrives by injection into a live instance, so that injection
 * must happen before Show is called.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class PurchaseBoosterPopupManager : MonoBehaviour
	{
		public static BetterEvent PurchaseMade = new BetterEvent(10);
		public static BetterEvent<string> Showed = new BetterEvent<string>(10);
		public static BetterEvent Hide = new BetterEvent(10);
		private static GameConfig _config;

		[Zenject.Inject]
		protected void Init(GameConfig config)
		{
			_config = config;
		}
				
		public static void Show (string powerupId)
		{
			ModalWindow modalWindow = ModalManager.PushWindow();

			ModalWindowParams modalParams = new ModalWindowParams() {
				Header = LocalizationManager.GetLocalizedText(powerupId + "_powerup_header"),
				Content = GetContent(powerupId),
				IconImage = SpriteDictionary.GetById(powerupId + "_powerup_image"),
				ImageScale = 1f,
				Position = TextAnchor.MiddleCenter,
				CloseEnable = true,
				TopMenuEnabled = true,
			};

			modalParams.OnClosed = OnHide;

			modalWindow.Show(modalParams, "consumables", SetButtons(powerupId));
			Showed.Invoke(powerupId);
		}

		private static void OnHide ()
		{
			Hide.Invoke();
		}

		private static ButtonSetUp[] SetButtons(string powerupId)
		{
			List<ButtonSetUp> result = new List<ButtonSetUp>();
			// Buttons follow the order of the packs in the config; an id with no packs gets no
			// buttons.
			foreach (PowerupPack pack in _config.powerupConfig.powerupPacks)
			{
				if(pack.powerupId == powerupId)
					result.Add(CreateButton(pack));
			}
			return result.ToArray();
		}
		private static ButtonSetUp CreateButton(PowerupPack pack)
		{
			Price price = new Price { coins = pack.scPrice };
			// A pack with amount 3 at 100 coins reads "3x 100" plus the Coin sprite, with the
			// number in red when unaffordable.
			string text = price.IsAffordable ? $"{pack.amount}x {price.coins}<sprite name=Coin> " : $"{pack.amount}x <color=\"red\">{price.coins}</color><sprite name=Coin> ";
			
			return new ButtonSetUp(text, () =>
			{
				// Affordability is checked again at click time, since the coin balance may have
				// changed after the popup opened.
				if (price.IsAffordable)
				{
					ConsumableManager.BuyItem(pack.powerupId, pack.amount, price);
					PurchaseMade.Invoke();
				}
				else
				{
					InAppPanel.DisplayModal(false);
				}
			},
			null,
			price.IsAffordable,
			true,
			15f);
		}

		private static string GetContent(string consumableId)
		{
			// The localized content's first placeholder receives the number of units currently
			// owned.
			return string.Format(LocalizationManager.GetLocalizedText(consumableId + "_powerup_content"), ConsumableManager.ItemCount(consumableId));
		}
	}
}
