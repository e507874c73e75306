using UnityEngine;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// A view that is opened and closed on its own, outside any panel stack. Hide and Show only
	/// cover an open window for a while; a closed window stays closed on Show.
	/// </summary>
	public class Window : MonoBehaviour
	{
		private bool _isOpen;
		private bool _isHidden;

		private void Awake()
		{
			// A window left active in the scene starts open.
			_isOpen = gameObject.activeSelf;
		}

		public virtual void Open()
		{
			_isOpen = true;
			Refresh();
		}

		public virtual void Close()
		{
			_isOpen = false;
			Refresh();
		}

		public void Show()
		{
			_isHidden = false;
			Refresh();
		}

		public void Hide()
		{
			_isHidden = true;
			Refresh();
		}

		private void Refresh()
		{
			gameObject.SetActive(_isOpen && !_isHidden);
		}
	}
}
