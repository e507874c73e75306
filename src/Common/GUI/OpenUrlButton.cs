/*
 * Wires the sibling Button's click to OpenURL.Open with the inspector-set _url. RequireComponent
 * guarantees the Button exists when Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.Common.GUI
{
	[RequireComponent(typeof(Button))]
	public class OpenURLButton : MonoBehaviour
	{
		[SerializeField]
		protected string _url;

		private Button _button;

		private void Awake()
		{
			_button = GetComponent<Button>();
			_button.onClick.AddListener(Click);
		}

		private void Click()
		{
			OpenURL.Open(_url);
		}
	}
}
