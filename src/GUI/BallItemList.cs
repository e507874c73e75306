/*
 * Reloads the ball button list from the controller's configuration on every enable.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class BallItemList : ScrolledList<BallAsset, Button>
	{
		private void OnEnable()
		{
			LoadView(BallController.Instance.ItemConfig);
		}
	}
}
