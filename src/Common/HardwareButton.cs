using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zalvevex.Common
{
	public class HardwareButton : MonoBehaviour
	{
		[SerializeField]
		protected KeyCode _buttonKeycode = KeyCode.Escape;

		private Panel _parentPanel;
		public static bool IsActive = true;
		/// <summary>
		/// Static, so the first instance on the current panel that handles a press in LateUpdate
		/// consumes it for every other instance.
		/// </summary>
		private static bool _pressed = false;
		private bool _hasButton;
		protected virtual void Awake()
		{
			_parentPanel = GetComponentInParent<Panel>();
			_hasButton = (GetComponent<Button>() != null);
			_pressed = false;
		}

		protected virtual void Update()
		{
			_pressed = false;
			if (IsActive && Input.GetKeyDown(_buttonKeycode))
			{
				_pressed = true;
			}
		}

		/// <summary>
		/// Checked in LateUpdate so every Update has run before the panel test.
		/// </summary>
		protected virtual void LateUpdate()
		{
			if(_pressed && PanelManager.Current.CurrentPanel == _parentPanel)
			{
				_pressed = false;
				Clicked();
			}
		}

		protected virtual void Clicked()
		{
			// The submit event is only sent when a Button sits on the same object.
			if(_hasButton)
			{
				ExecuteEvents.Execute(gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
			}
		}
	}
}
