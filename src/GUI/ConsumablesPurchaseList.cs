/*
 * Reloads the list from ConsumableManager.Items each time it is enabled, with one
 * ConsumablePurchaseButton per item.
 */
using Zalvevex.Common.GUI;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class ConsumablesPurchaseList : ScrolledList<ConsumableItem, ConsumablePurchaseButton>
	{
		private void OnEnable()
		{
			LoadView(ConsumableManager.Items);
		}
	}
}
