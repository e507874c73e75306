/*
 * List element that displays a CountryFlagDefinition as its country name text and flag sprite. It
 * refreshes both when first bound and whenever its data is updated; Click does nothing.
 */
using Zalvevex;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class DropDownElement : ScrolledListElement<CountryFlagDefinition>
	{
		public System.Action OnSelect;
		public Text text;
		public Image image;

		private System.Action OnUpdate;

		public override void SetData(CountryFlagDefinition data, Transform parentTransform)
		{
			base.SetData(data, parentTransform);
			text.text = data.countryName;
			image.sprite = data.GetFlagSprite();
		}

		public override void UpdateData(CountryFlagDefinition data)
		{
			base.UpdateData(data);
			text.text = data.countryName;
			image.sprite = data.GetFlagSprite();
		}

		public override void Click()
		{
		}
	}
}
