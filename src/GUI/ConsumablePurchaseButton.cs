/*
 * Shows a consumable's coin price, white when affordable and red otherwise, and opens the purchase
 * popup on click. The price is redrawn on enable, on any currency change, on any restore and after
 * a popup purchase; OnGameRestart removes those subscriptions.
 */
using Zalvevex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class ConsumablePurchaseButton : MonoBehaviour, IGameRestart
	{
		public TextMeshProUGUI price;
		public Button button;
		public string consumableId;
		public Image image;

		private ConsumableItem _item;
		private RectTransform _transform;

		private void Awake()
		{
			// The item is resolved once, so consumableId must be set before Awake; the Refresh
			// call below depends on it.
			_item = ConsumableManager.GetItemById(consumableId);
			_transform = GetComponent<RectTransform>();

			CurrencyManager.ValueChanged.Add(CurrencyManager_ValueCanged);
			ConsumableManager.Restored.Add(OnConsumableRestored);
			PurchaseBoosterPopupManager.PurchaseMade.Add(Refresh);

			button.onClick.AddListener(() => Click());
			Refresh();
		}

		public void OnGameRestart()
		{
			CurrencyManager.ValueChanged.Remove(CurrencyManager_ValueCanged);
			ConsumableManager.Restored.Remove(OnConsumableRestored);
			PurchaseBoosterPopupManager.PurchaseMade.Remove(Refresh);
		}

		private void OnEnable()
		{
			Refresh();
		}

		private void CurrencyManager_ValueCanged(CurrencyChangedData data)
		{
			Refresh();
		}

		public void Click()
		{
			PurchaseBoosterPopupManager.Show(consumableId);
		}

		/// <summary>
		/// A restore of any id triggers a redraw, not only this button's.
		/// </summary>
		private void OnConsumableRestored(string id)
		{
			Refresh();
		}

		private void Refresh()
		{
			price.text = _item.Price.coins + "<sprite name=Coin>";
			price.color = _item.Price.IsAffordable ? Color.white : Color.red;
		}
	}
}
