/*
 * Shows how many of one consumable are held, redrawing on enable and whenever ConsumableManager
 * reports an add, consume or restore for that id. OnGameRestart drops all three subscriptions.
 */
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class ConsumableCountLabel : MonoBehaviour, IGameRestart
	{
		public string consumableId;

		protected TextMeshProUGUI label;

		protected void Awake ()
		{
			// The search includes inactive children. Awake runs before OnEnable, so the label is
			// found before its first Refresh.
			label = GetComponentInChildren<TextMeshProUGUI>(true);
			ConsumableManager.Added += ConsumableManager_Changed;
			ConsumableManager.Consumed += ConsumableManager_Changed;
			ConsumableManager.Restored.Add(ConsumableManager_Changed);
		}

		public void OnGameRestart ()
		{
			ConsumableManager.Added -= ConsumableManager_Changed;
			ConsumableManager.Consumed -= ConsumableManager_Changed;
			ConsumableManager.Restored.Remove(ConsumableManager_Changed);
		}

		private void ConsumableManager_Changed (string itemId)
		{
			if (consumableId.Equals(itemId))
			{
				Refresh();
			}
		}

		protected void OnEnable ()
		{
			Refresh();
		}

		public void Refresh ()
		{
			label.SetText(ConsumableManager.ItemCount(consumableId).ToString());
		}
	}
}
