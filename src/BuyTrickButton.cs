/*
 * Sets a purchase button's sprite and price label: the upgrade sprite when the trick is already
 * owned, otherwise the buy sprite, with the price shown in gems.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex
{
	public class BuyTrickButton : MonoBehaviour
	{
		[SerializeField] protected TextMeshProUGUI _upgradeLabel;
		[SerializeField] protected Sprite _buyButtonSprite;
		[SerializeField] protected Sprite _upgradeButtonSprite;
		[SerializeField] protected Image _buttonImage;

		public void setButton(bool aTrickOwned, int price)
		{
			if (aTrickOwned)
			{
				_buttonImage.sprite = _upgradeButtonSprite;
			}
			else
			{
				_buttonImage.sprite = _buyButtonSprite;
			}

			// The gem sprite tag is appended to the number, so a price of 50 renders as 50
			// followed by the gem icon.
			_upgradeLabel.text = price + SpriteConsts.gem;
		}
	}
}
