using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// A view that is opened and closed on its own, outside any panel stack. Hide and Show only
	/// cover an open window for a while; a closed window stays closed on Show. It is hidden through
	/// its CanvasGroup (and raycaster), so its objects stay active and their scripts keep running.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class Window : MonoBehaviour
	{
		private bool _isOpen;
		private bool _isHidden;

		private void Awake()
		{
			// A window left visible in the scene starts open.
			_isOpen = GetComponent<CanvasGroup>().alpha > 0f;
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
			var visible = _isOpen && !_isHidden;
			var group = GetComponent<CanvasGroup>();
			group.alpha = visible ? 1f : 0f;
			group.interactable = visible;
			group.blocksRaycasts = visible;
			var raycaster = GetComponent<GraphicRaycaster>();
			if (raycaster != null)
			{
				raycaster.enabled = visible;
			}
		}
	}
}
