/*
 * Switches which tab of a group is open. On enable it sets up every TabButton under
 * TabButtonsParent once, then activates firstTabOpen. Later clicks go through Open. SetTabActive
 * closes and unfocuses the previous tab before it opens and focuses the new one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class TabbedPanel : MonoBehaviour
	{
		public TabButton firstTabOpen;

		public Transform TabButtonsParent;

		public bool tabColorMode = true;

		public Color normalColor;

		public Color pressedColor;

		public Color highlightedColor;

		public Color disabledColor;

		public Sprite normalSprite;

		public Sprite pressedSprite;

		public Sprite highlightedSprite;

		public Sprite disabledSprite;

		public Color unfocusedColor;

		public Sprite buttonSprite;

		public Sprite unfocusedSprite;

		private TabButton _currentTab;

		private ColorBlock _defaultColors;

		private ColorBlock _focusColors;

		private SpriteState _defaultSprites;

		private SpriteState _focusSprites;

		private bool _initialized;

		private void InitColors()
		{
			this._defaultColors.normalColor = this.normalColor;
			this._defaultColors.pressedColor = this.pressedColor;
			this._defaultColors.disabledColor = this.disabledColor;
			this._defaultColors.highlightedColor = this.highlightedColor;
			this._defaultSprites.disabledSprite = this.disabledSprite;
			this._defaultSprites.pressedSprite = this.pressedSprite;
			this._defaultSprites.highlightedSprite = this.highlightedSprite;
		}

		protected void Initialize()
		{
			if (this._initialized)
			{
				return;
			}
			this.InitColors();
			if (this.TabButtonsParent == null)
			{
				this.TabButtonsParent = base.transform;
			}
			// The true argument includes inactive children, so buttons on hidden objects are set
			// up too.
			foreach (TabButton tabButton in this.TabButtonsParent.GetComponentsInChildren<TabButton>(true))
			{
				// Each button gets normalColor and buttonSprite as its focused look, and
				// unfocusedColor and unfocusedSprite as its unfocused look.
				tabButton.Initialize(this._defaultColors, this._defaultSprites, this.tabColorMode, this.normalColor, this.unfocusedColor, this.buttonSprite, this.unfocusedSprite, this);
			}
			this._initialized = true;
		}

		protected virtual void OnEnable()
		{
			this.Initialize();
			if (this.firstTabOpen != null)
			{
				this.SetTabActive(this.firstTabOpen);
				this.firstTabOpen.tab.Open();
			}
		}

		public void Open(TabButton tab)
		{
			// Clicks are ignored until some tab has been activated. Only OnEnable does that, and
			// only when firstTabOpen is set.
			if (this._currentTab != null)
			{
				this.SetTabActive(tab);
			}
		}

		protected void SetTabActive(TabButton button)
		{
			if (this._currentTab != null)
			{
				this._currentTab.SetFocus(false);
				this._currentTab.tab.Close();
			}
			button.tab.Open();
			button.SetFocus(true);
			this._currentTab = button;
		}
	}
}
