/*
 * Back button that hides the talking head on each click when a Button is on the same object; it
 * also looks up its parent Panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common;
using Zalvevex.Gameplay;
using Zalvevex.Common.GUI;
using Zalvevex.Network;

namespace Zalvevex
{
	public class BackButton : HardwareButton
	{
		Button _button;
		CanvasGroup _buttonGroup;
		Panel _panel;
		
		protected override void Awake()
		{
			base.Awake();
			_button = GetComponent<Button>();
			_panel = GetComponentInParent<Panel>();

			if (_button)
			{_button.onClick.AddListener(OnClick);
				// The CanvasGroup is only looked up when a Button exists, so without one it stays
				// null.
				_buttonGroup = GetComponentInParent<CanvasGroup>();
			}
		}

		void OnClick()
		{
			TalkingHeadManager.Hide();
		}
	}
}
