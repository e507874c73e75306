/*
 * Switches the linked appearance list to this button's category when its sibling RadioButton is
 * selected, and skips reopening a category that is already shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class AppearanceCategoryButton : MonoBehaviour
	{
		public AppearanceCylceList list;

		public AppearanceAsset.AssetCategory category;

		Button _button;

		private void Start()
		{
			GetComponent<RadioButton>().Selected += OnSelected;
			_button = GetComponent<Button>();
		}

		public void OnSelected()
		{
			if (list.Category != category)
			{
				list.Open(category);
			}
		}
	}
}
