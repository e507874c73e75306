/*
 * Hides its own object as soon as it starts; the button field is never assigned.
 */
using UnityEngine;
using Zenject;
using Zalvevex.Common;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class RestoreButton : MonoBehaviour
	{
		private Button _button;

		private void Start()
		{
			gameObject.SetActive(false);
		}
	}
}
