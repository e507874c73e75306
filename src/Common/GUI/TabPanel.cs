using UnityEngine;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// One page of a TabPanelsContainer.
	/// </summary>
	public class TabPanel : MonoBehaviour
	{
	}
}
