/*
 * Tab button that, on any pointer click, opens its own tab in the owning tabbed panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Zalvevex.GUI
{
	public class AndroidTabButton : TabButton
	{
		public override void OnPointerClick(PointerEventData eventData)
		{
			_tabbedPanel.Open(this);
		}
	}
}
