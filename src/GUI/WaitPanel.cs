/*
 * Wait overlay with a loading indicator and optional tips. Init runs on injection, publishes the
 * static Instance, activates the object and closes its Window, so the overlay starts hidden. Show
 * and Hide toggle the window and the indicator together.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI
{
	[RequireComponent(typeof (Window))]
	public class WaitPanel : MonoBehaviour
	{
		private LoadingIndicator _indicator;
		private GameObject _tips;
		private Window _window;

		public static WaitPanel Instance { get; protected set; }

		[Inject]
		protected void Init()
		{
			_indicator = GetComponentInChildren<LoadingIndicator>();
			_window = GetComponent<Window>();
			TipButton tipButton = GetComponentInChildren<TipButton>();
			if (tipButton != null)
				_tips = tipButton.gameObject;
			Instance = this;
			gameObject.SetActive(true);
			_window.Close();
		}

		public void Show(bool withTips = false)
		{
			if (_tips != null)
				_tips.SetActive(withTips);
			_window.Open();
			_indicator.On();
		}

		public void Hide()
		{
			_window.Close();
			_indicator.Off();
		}
	}
}
