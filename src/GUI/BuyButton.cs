/*
 * Price button kept hidden through its CanvasGroup until shown. Show uses the normal look and
 * routes clicks to InAppPanel.PurchaseOrShow with the caller's callbacks. ShowInactive applies the
 * inactive material and calls the given callback directly.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class BuyButton : MonoBehaviour
	{
		[SerializeField]
		protected Material _inactiveMaterial;

		[SerializeField]
		protected Image _background;

		private CanvasGroup _canvasGroup;
		private TextMeshProUGUI _label;
		private Button _button;

		private void Awake ()
		{
			_canvasGroup = GetComponent<CanvasGroup>();
			_label = GetComponentInChildren<TextMeshProUGUI>();
			_button = GetComponent<Button>();

			_canvasGroup.alpha = 0;
			_canvasGroup.interactable = false;
			_canvasGroup.blocksRaycasts = false;
		}

		public void Show (Price price, System.Action boughtCallback, System.Action noBought)
		{
			_background.material = null;
			DoShow(price, () => InAppPanel.PurchaseOrShow(price, boughtCallback, noBought));
		}

		public void ShowInactive (Price price, System.Action clickCallback)
		{
			_background.material = _inactiveMaterial;
			DoShow(price, clickCallback);
		}

		private void DoShow (Price price, System.Action callback)
		{
			_canvasGroup.alpha = 1;
			_canvasGroup.interactable = true;
			_canvasGroup.blocksRaycasts = true;

			// Clearing first keeps only the latest callback when the button is shown again.
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(() => callback());

			// Gems take priority when non-zero: gems 0 and coins 500 gives "500" followed by the
			// Coin sprite tag.
			_label.text = price.gems > 0 ? price.gems + "<sprite name=Diamond>" : price.coins + "<sprite name=Coin>";
		}

		public void Hide ()
		{
			// Hide can be called before Awake has cached the CanvasGroup; in that case it does
			// nothing.
			if (_canvasGroup == null)
			{
				return;
			}

			_canvasGroup.alpha = 0;
			_canvasGroup.interactable = false;
			_canvasGroup.blocksRaycasts = false;
		}
	}
}
