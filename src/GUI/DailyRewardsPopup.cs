/*
 * Shows a popup that lists the items in a daily reward and offers to equip them. ShowRewards
 * builds a localized, comma-separated list of the items and points the positive button at
 * EquipNewItem. EquipNewItem equips each item and then opens the main panel. Each reward value is
 * looked up as an appearance item first and, if none matches, as a ball.
 */
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Zalvevex.GUI
{
	public class DailyRewardsPopup : Panel
	{
		[SerializeField]
		protected Button _buttonPositive;

		[SerializeField]
		protected TMPro.TextMeshProUGUI _headerText;

		[SerializeField]
		protected Image _contentImage;

		[SerializeField]
		protected TMPro.TextMeshProUGUI _contentText;

		[SerializeField]
		protected TMPro.TextMeshProUGUI _positiveText;

		[SerializeField]
		protected TMPro.TextMeshProUGUI _negativeText;

		[SerializeField]
		protected Panel _mainPanel;

		[SerializeField]
		protected Panel _dailyRewardsPanel;

		/// <summary>
		/// Kept so the button handler can walk the same rewards later. A lazy query is evaluated
		/// again at that point.
		/// </summary>
		private IEnumerable<DailyRewardsElement> _rewards;

		public void ShowRewards(IEnumerable<DailyRewardsElement> aRewards)
		{
			_rewards = aRewards;

			var itemString = string.Empty;
			foreach (var el in aRewards)
			{
				if (el.rewardType == RewardType.Item)
				{
					var item = Manager<AppearanceManager>.Instance.GetItemByName(el.value);
					if (item)
					{
						// Each entry reads as localized category, colon, item name, then a comma
						// and a space.
						itemString += LocalizationManager.GetLocalizedText("Category_" + item.Category.ToString()) + ": "
						              + item.LocalizedName + ", ";
					}
					else
					{
						itemString += LocalizationManager.GetLocalizedText("Category_Ball") + ": "
						              + BallController.Instance.GetBallByName(el.value).LocalizedName + ", ";
					}
				}
			}

			// Drops the trailing comma and space that the loop leaves after the last entry.
			itemString = itemString.Substring(0, itemString.Length - 2);

			_headerText.text = LocalizationManager.GetLocalizedText("DAILY_REWARD_GAINED_ITEM_HEADER");
			_contentText.text = string.Format(LocalizationManager.GetLocalizedText("DAILY_REWARD_GAINED_ITEM"),
				itemString);
			_positiveText.text = LocalizationManager.GetLocalizedText("YES");
			_negativeText.text = LocalizationManager.GetLocalizedText("NO");
			_contentImage.sprite = SpriteDictionary.GetById("dailyRewardItem");
			// Clearing the listeners first stops repeated ShowRewards calls from stacking handlers
			// on the button.
			_buttonPositive.onClick.RemoveAllListeners();
			_buttonPositive.onClick.AddListener(EquipNewItem);
		}

		private void EquipNewItem()
		{
			foreach (var el in _rewards)
			{
				if (el.rewardType == RewardType.Item)
				{
					var item = Manager<AppearanceManager>.Instance.GetItemByName(el.value);
					if (item)
					{
						Manager<AppearanceManager>.Instance.Equip(item);
					}
					else
					{
						// Non-item rewards are skipped; an item name that no appearance item
						// matches is equipped as a ball.
						BallController.Instance.Equip(BallController.Instance.GetBallByName(el.value));
					}
				}
			}

			ClosePopup();
		}

		/// <summary>
		/// Closes the popup by opening the main panel in its place.
		/// </summary>
		public void ClosePopup()
		{
			_mainPanel.Open();
		}
	}
}
