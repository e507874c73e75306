/*
 * Displays a consumable's multiplier level as stars plus a label. The display refreshes on enable
 * and on every level change until game restart.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Zalvevex
{
	public class MultiplierIndicator : MonoBehaviour, IGameRestart
	{
		public List<GameObject> starIcons;

		public TextMeshProUGUI text;

		public string itemId;

		private ConsumableItem _item;

		private string _labelFormat;

		private void Awake()
		{
			_item = ConsumableManager.GetItemById(itemId);
			_item.LevelChanged += HandleLevelChange;
			// The label's authored text becomes the format string; its {0} receives the
			// multiplier.
			_labelFormat = text.text;
		}

		public void OnGameRestart()
		{
			if (_item != null)
			{
				_item.LevelChanged -= HandleLevelChange;
			}
		}

		private void OnEnable()
		{
			Refresh();
		}

		private void HandleLevelChange()
		{
			Refresh();
		}

		private void Refresh()
		{
			for (int i = 0; i < starIcons.Count; i++)
			{
				starIcons[i].SetActive(i < _item.Level);
			}
			if (_item.Level < 1)
			{
				text.enabled = false;
			}
			else
			{
				text.enabled = true;
				// The label shows Level + 1, so level 2 with "x{0}" reads "x3"; level 0 hides the
				// label.
				text.text = string.Format(_labelFormat, _item.Level + 1);
			}
		}
	}
}
