using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// The main menu's horizontally scrolled pages (indexed as MainMenuPanels). It registers as the
	/// ui context's main menu switcher, so switch requests scroll it to a page.
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class TabPanelsContainer : MonoBehaviour, IPanelSwitcher
	{
		/// <summary>
		/// Index of the page in focus, shared by every container.
		/// </summary>
		public static int currentlyFocusedPanel;

		// The page shown first: MainMenuPanels.Play.
		[SerializeField]
		protected int _firstPanel = 2;

		private ScrollRect _scrollRect;

		/// <summary>
		/// Stops the player from swiping to other pages, e.g. while a popup is over them.
		/// </summary>
		public bool ScrollDisabled
		{
			set { ScrollRect.horizontal = !value; }
		}

		private ScrollRect ScrollRect
		{
			get
			{
				if (_scrollRect == null)
					_scrollRect = GetComponent<ScrollRect>();
				return _scrollRect;
			}
		}

		[Inject]
		private void Inject(Contexts contexts)
		{
			contexts.ui.ReplaceMainMenuSwitcher(this);
		}

		private void Awake()
		{
			SwitchTo(_firstPanel);
		}

		/// <summary>
		/// Ends a transition that was locked by a tab button.
		/// </summary>
		public void SwitchTo(int panel)
		{
			currentlyFocusedPanel = panel;
			var pages = ScrollRect.content != null ? ScrollRect.content.childCount : 0;
			if (pages > 1)
				ScrollRect.horizontalNormalizedPosition = Mathf.Clamp01((float) panel / (pages - 1));
			PanelManager.TransitionsLocked = false;
		}
	}
}
