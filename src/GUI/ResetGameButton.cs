/*
 * Clears persistent storage through PersistentStorage.Clear when OnClick is invoked.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.GUI {
	public class ResetGameButton : MonoBehaviour {
		public void OnClick() {
			PersistentStorage.Clear();
		}
	}
}
