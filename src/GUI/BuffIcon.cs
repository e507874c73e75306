/*
 * Fills one buff icon: activates it, sets the sprite looked up as the buff id plus "Buff", and
 * writes param times 100 into either "{0}%" or the localized description format.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class BuffIcon : MonoBehaviour
	{
		[SerializeField]
		protected Image _image;

		[SerializeField]
		protected TextMeshProUGUI _label;

		public void Show (BuffEntry buff, bool isDetailed = false)
		{
			string format = isDetailed ? LocalizationManager.GetLocalizedText(buff.buff + ".descr") : "{0}%";
			gameObject.SetActive(true);
			// A param of 0.15 shows as 15%.
			_label.text = string.Format(format, buff.param * 100.0f);
			_image.sprite = SpriteDictionary.GetById(buff.buff + "Buff");
		}
	}
}
