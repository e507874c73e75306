/*
 * Clickable header of one tab in a TabbedPanel. The panel calls Initialize once per button with
 * its shared styling. Initialize sets up the button transition, stores the focus colours and
 * sprites, marks the button unfocused and closes its tab. A pointer click hands the button back to
 * the panel. The panel then calls SetFocus to highlight or unhighlight it, by colour tint or by
 * sprite swap depending on the mode chosen at Initialize.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class TabButton : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
	{
		public Tab tab;

		public Image overridingUnfocused;

		public Image overridingFocused;

		protected TabbedPanel _tabbedPanel;

		private Button _button;

		private Color _focusColor;

		private Color _unfocusColor;

		private Sprite _focusSprite;

		private Sprite _unfocusSprite;

		private bool _isColorMode;

		private Image _buttonImage;

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			this._tabbedPanel.Open(this);
		}

		public void Initialize(ColorBlock colors, SpriteState sprites, bool isColorMode, Color focusColor, Color unfocusColor, Sprite focusSprite, Sprite unfocusSprite, TabbedPanel panel)
		{
			this._tabbedPanel = panel;
			this._button = base.GetComponent<Button>();
			this._isColorMode = isColorMode;
			this._buttonImage = base.gameObject.GetComponent<Image>();
			this.InitializeTabButton(colors, sprites, isColorMode);
			this.SetFocusColors(focusColor, unfocusColor);
			this.SetFocusSprites(focusSprite, unfocusSprite);
			this.ColorFocus(false);
			this.tab.Close();
		}

		private void InitializeTabButton(ColorBlock colors, SpriteState sprites, bool isColorMode)
		{
			if (isColorMode)
			{
				this._button.transition = Selectable.Transition.ColorTint;
				// ColorBlock is a struct, so it is copied, edited and assigned back; fields other
				// than the four colours keep the button's own values.
				ColorBlock colorBlock = this._button.colors;
				colorBlock.normalColor = colors.normalColor;
				colorBlock.pressedColor = colors.pressedColor;
				colorBlock.disabledColor = colors.disabledColor;
				colorBlock.highlightedColor = colors.highlightedColor;
				this._button.colors = colorBlock;
			}
			else
			{
				this._button.transition = Selectable.Transition.SpriteSwap;
				this._button.spriteState = sprites;
			}
		}

		private void SetFocusColors(Color focus, Color unfocused)
		{
			this._focusColor = focus;
			this._unfocusColor = unfocused;
		}

		private void SetFocusSprites(Sprite focus, Sprite unfocused)
		{
			// An overriding Image set in the inspector wins over the panel's sprite for that
			// state.
			this._focusSprite = (this.overridingFocused != null) ? this.overridingFocused.sprite : focus;
			this._unfocusSprite = ((this.overridingUnfocused != null) ? this.overridingUnfocused.sprite : unfocused);
		}

		public void SetFocus(bool isFocus)
		{
			if (this._isColorMode)
			{
				this.ColorFocus(isFocus);
			}
			else
			{
				this.SpriteFocus(isFocus);
			}
		}

		private void ColorFocus(bool isFocus)
		{
			ColorBlock colorBlock = this._button.colors;
			if (isFocus)
			{
				colorBlock.normalColor = this._focusColor;
			}
			else
			{
				colorBlock.normalColor = this._unfocusColor;
			}
			this._button.colors = colorBlock;
		}

		private void SpriteFocus(bool isFocus)
		{
			// A missing focus sprite falls back to the unfocused one. If both are null, the image
			// keeps its current sprite.
			if (isFocus && this._focusSprite != null)
			{
				this._buttonImage.sprite = this._focusSprite;
			}
			else if (this._unfocusSprite != null)
			{
				this._buttonImage.sprite = this._unfocusSprite;
			}
		}
	}
}
