/*
 * Starts authentication through GameCenterManager a tenth of a second after Awake, using a
 * coroutine.
 */
using System.Collections;
using UnityEngine;
using Zenject;

namespace Zalvevex.Common {
	public class GameCenterInit : MonoBehaviour {

		public void Awake() {
			StartCoroutine (Authenticate ());
		}

		private IEnumerator Authenticate() {
			yield return new WaitForSeconds (0.1f);
			Manager<GameCenterManager>.Instance.Authenticate();
		}
	}
}
