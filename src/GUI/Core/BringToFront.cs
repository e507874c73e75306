using UnityEngine;

namespace Zalvevex.GUI.Core
{
	/// <summary>
	/// Set game object as a last child - on start
	/// </summary>
	public class BringToFront : MonoBehaviour
	{
		private void Start()
		{
			// Drawn above siblings that already exist at Start; later siblings can cover it.
			transform.SetAsLastSibling();
		}
	}
}
