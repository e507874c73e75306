/*
 * Shows a coin pack's gem price and coin amount, and turns a click into a confirmed currency
 * conversion. Start wires the button and subscribes to currency changes, so the labels and the
 * price colour are redrawn whenever balances move; OnGameRestart drops that subscription. A click
 * checks the price: if the pack is affordable it logs the shop click and opens a confirmation
 * modal, otherwise it shows the in-app alert. Confirming in the modal does not convert anything
 * here; it adds a conversion request for packId to a new meta-context entity.
 */
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;
using Zenject;
using Zalvevex.Common;
using Zalvevex.Common.GUI;

namespace Zalvevex.GUI
{
	public class ConvertCoinsButton : MonoBehaviour, IGameRestart
	{
		private Button _button;
		private RectTransform _transform;

		public TextMeshProUGUI gemLabel;
		public TextMeshProUGUI coinLabel;
		public UnityEngine.UI.Image image;

		[Inject] private readonly Contexts _contexts;
		[Inject] private readonly GameConfig _config;

		/// <summary>
		/// Id of the pack in the currency config; the price, the coin amount and the conversion
		/// request are all looked up by it.
		/// </summary>
		public int packId;

		private void Start()
		{
			_transform = GetComponent<RectTransform>();
			_button = GetComponent<Button>();
			_button.onClick.AddListener(OnClick);
			CurrencyManager.ValueChanged.Add(CurrencyManager_ValueCanged);
			Refresh();
		}

		public void OnGameRestart()
		{
			CurrencyManager.ValueChanged.Remove(CurrencyManager_ValueCanged);
		}

		private void CurrencyManager_ValueCanged(CurrencyChangedData obj)
		{
			Refresh();
		}

		private void OnClick()
		{
			if (GetPrice().IsAffordable)
			{
				Manager<NewUnityAnalyticsManager>.Instance.ShopItemClick(StoreType.Premium, "convertCoins");
				DisplayModal();
			}
			else
			{
				InAppPanel.ShowAlert(false, _transform);
			}
		}
		
		private void DisplayModal(){
			// The modal's single button reuses the gem label's text, so it shows the same price
			// string as this button.
			ModalManager.PushWindow().Show(
				new ModalWindowParams 
				{
					Header = Zalvevex.Common.LocalizationManager.GetLocalizedText("coin_exchange_header"),
					Content = GetContent(),
					IconImage = image.sprite,
					ImageScale = 1f,
					Position = TextAnchor.MiddleCenter,
					CloseEnable = true,
				},
				new ButtonSetUp[] { new ButtonSetUp(gemLabel.text, ConfirmationClick, null, true, true, 15f) });
		}

		private void ConfirmationClick(){
			CurrencyLabel.SetClickSource(coinLabel.transform);
			_contexts.meta.CreateEntity().AddConvertCurrencyRequest(packId);
		}

		private void Refresh()
		{
			gemLabel.text = GetPrice().gems + "<sprite name=Diamond>";
			coinLabel.text = CoinValue + "<sprite name=Coin>";
			gemLabel.color = GetPrice().IsAffordable ? Color.white : Color.red;
		}

		private string GetContent()
		{
			return string.Format(LocalizationManager.GetLocalizedText("coin_exchange_content"), CoinValue);
		}

		private Price GetPrice()
		{
			ScPack pack = _config.currencyConfig.GetScPackById(packId);
			return new Price
			{
				gems = pack.hcPrice,
				coins = 0,
			};
		}

		private int CoinValue
		{
			get
			{
				ScPack pack = _config.currencyConfig.GetScPackById(packId);
				return pack.scValue;
			}
		}
	}
}
