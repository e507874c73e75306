/*
 * Sets its label to the localized text for the Double key each time the object is enabled.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class MultipleAwardButton : MonoBehaviour
	{
		[SerializeField]
		private TMPro.TextMeshProUGUI _label;

		private void OnEnable()
		{
			_label.text = LocalizationManager.GetLocalizedText("Double");
		}
	}
}
