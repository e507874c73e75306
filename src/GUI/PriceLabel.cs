/*
 * Renders a Price as TextMeshPro rich text with coin and gem sprite tags, tinted when the price is
 * not affordable. It redraws whenever the currency manager reports a change while the label is
 * enabled.
 */
using System.Text;
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI {
	public class PriceLabel : MonoBehaviour {
		[SerializeField] protected Price _price;

		[SerializeField] protected TextMeshProUGUI _label;
		private StringBuilder _stringBuilder;

		private void Awake() {
			_stringBuilder = new StringBuilder(16);
		}

		private void OnEnable() {
			Refresh();
			CurrencyManager.ValueChanged.Add(HandleCurrencyChange);
		}

		private void OnDisable() {
			CurrencyManager.ValueChanged.Remove(HandleCurrencyChange);
		}

		public void Refresh() {
			SetPrice(_price);
		}

		public void HandleCurrencyChange(CurrencyChangedData data) {
			Refresh();
		}

		public void SetPrice(Price price) {
			_price = price;

			// Setting Length to zero reuses the buffer made in Awake. For example, an unaffordable
			// price of 150 coins and 0 gems builds "<color=#ff533c>150<sprite name=Coin></color>";
			// zero amounts add no number at all.
			_stringBuilder.Length = 0;
			if(!_price.IsAffordable) {
				_stringBuilder.Append("<color=#ff533c>");
			}
			if(price.coins > 0) {
				_stringBuilder.Append(price.coins);
				_stringBuilder.Append("<sprite name=Coin>");
			}
			if(price.gems > 0) {
				_stringBuilder.Append(price.gems);
				_stringBuilder.Append("<sprite name=Diamond>");
			}

			if(!_price.IsAffordable) {
				_stringBuilder.Append("</color>");
			}

			_label.SetText(_stringBuilder);
		}
	}
}
