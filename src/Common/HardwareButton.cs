using System.Collections.Generic;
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
		/// Static, keyed by key code, so the first instance on the current panel that handles a press
		/// in LateUpdate consumes it for every other instance with that key.
		/// </summary>
		private static readonly HashSet<KeyCode> _pressedKeys = new HashSet<KeyCode>();
		private bool _hasButton;
		protected virtual void Awake()
		{
			_parentPanel = GetComponentInParent<Panel>();
			_hasButton = (GetComponent<Button>() != null);
			_pressedKeys.Remove(_buttonKeycode);
		}

		protected virtual void Update()
		{
			if (IsActive && Input.GetKeyDown(_buttonKeycode))
			{
				_pressedKeys.Add(_buttonKeycode);
			}
			else
			{
				_pressedKeys.Remove(_buttonKeycode);
			}
		}

		/// <summary>
		/// Checked in LateUpdate so every Update has run before the panel test.
		/// </summary>
		protected virtual void LateUpdate()
		{
			if(_pressedKeys.Contains(_buttonKeycode) && PanelManager.Current.CurrentPanel == _parentPanel)
			{
				_pressedKeys.Remove(_buttonKeycode);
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
