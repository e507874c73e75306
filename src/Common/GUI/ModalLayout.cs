/*
 * Holds inspector references for a modal window's parts, with no behaviour of its own. These are
 * the header and body text, the icon, the button prefab and panel, the close button and the layout
 * group.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.Common.GUI
{
	public class
		ModalLayout : MonoBehaviour
	{
		public string _name;
		public TextMeshProUGUI _content;
		public TextMeshProUGUI _header;
		public Image _iconImage;
		public GameObject _buttonPrefab;
		public GameObject _closeButton;
		public HorizontalLayoutGroup _modalPanelObject;
		public Transform _buttonsPanelTransform;
	}
}
