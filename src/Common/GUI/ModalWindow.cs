using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// A pooled modal dialog (see ModalManager). Its Panel is pushed on the current panel manager
	/// while shown. The text, icon and buttons go into one of its ModalLayouts, picked by name.
	/// </summary>
	[RequireComponent(typeof(Panel))]
	public class ModalWindow : MonoBehaviour
	{
		public class Factory : PlaceholderFactory<ModalWindow>
		{
		}

		private Panel _panel;
		private ModalLayout[] _layouts;
		private ModalLayout _layout;
		private ModalWindowParams _params;
		private readonly List<Button> _buttons = new List<Button>();
		private readonly Dictionary<ModalLayout, float> _contentFontSizes = new Dictionary<ModalLayout, float>();
		private List<string> _ownTags;
		private bool _isShown;

		public Panel Panel
		{
			get
			{
				if (_panel == null)
				{
					_panel = GetComponent<Panel>();
					_panel.Closed += HandlePanelClosed;
				}
				return _panel;
			}
		}

		private void Awake()
		{
			// Windows wait hidden in the pool until shown.
			if (!_isShown)
				Panel.HidePanel();
		}

		public void Show(ModalWindowParams modalParams, params ButtonSetUp[] buttons)
		{
			Show(modalParams, (string) null, buttons);
		}

		/// <summary>
		/// Showing a window that is already shown only replaces its contents.
		/// </summary>
		public void Show(ModalWindowParams modalParams, string layoutName, ButtonSetUp[] buttons)
		{
			_params = modalParams;
			SelectLayout(layoutName);
			FillLayout(buttons ?? new ButtonSetUp[0]);

			if (_isShown)
				return;
			_isShown = true;
			SetTags();
			Panel.Push();
		}

		public void ShowInfo(string content)
		{
			Show(ModalWindowParams.Default.SetContent(content), ButtonSetUp.Default);
		}

		public void ClosePanel()
		{
			if (_isShown)
				Panel.Pop();
		}

		/// <summary>
		/// Also runs when the panel manager closes the panel, so the window always returns to
		/// the pool.
		/// </summary>
		private void HandlePanelClosed()
		{
			if (!_isShown)
				return;
			_isShown = false;
			ModalManager.CloseModal(this);
			if (_params.OnClosed != null)
				_params.OnClosed();
		}

		/// <summary>
		/// With TopMenuEnabled the window takes the tags of the panel below it, so the top menu
		/// stays as it was.
		/// </summary>
		private void SetTags()
		{
			if (_ownTags == null)
				_ownTags = Panel.Tags;
			var below = Panel.Manager != null ? Panel.Manager.CurrentPanel : null;
			Panel.Tags = _params.TopMenuEnabled && below != null ? below.Tags : _ownTags;
		}

		private void SelectLayout(string layoutName)
		{
			if (_layouts == null)
				_layouts = GetComponentsInChildren<ModalLayout>(true);

			// The first layout is the default one.
			_layout = _layouts[0];
			foreach (var layout in _layouts)
			{
				if (layout._name == layoutName)
				{
					_layout = layout;
					break;
				}
			}

			foreach (var layout in _layouts)
			{
				if (layout.gameObject != gameObject)
					layout.gameObject.SetActive(layout == _layout);
			}
		}

		private void FillLayout(ButtonSetUp[] buttons)
		{
			if (_layout._header != null)
			{
				_layout._header.text = _params.Header ?? string.Empty;
				_layout._header.gameObject.SetActive(!string.IsNullOrEmpty(_params.Header));
			}

			if (!_contentFontSizes.ContainsKey(_layout))
				_contentFontSizes[_layout] = _layout._content.fontSize;
			_layout._content.text = _params.Content ?? string.Empty;
			_layout._content.fontSize = _params.ContentFontSize > 0 ? _params.ContentFontSize : _contentFontSizes[_layout];

			if (_layout._iconImage != null)
			{
				_layout._iconImage.sprite = _params.IconImage;
				_layout._iconImage.transform.localScale = Vector3.one * _params.ImageScale;
				_layout._iconImage.gameObject.SetActive(_params.IconImage != null);
			}

			if (_layout._modalPanelObject != null)
				_layout._modalPanelObject.childAlignment = _params.Position;

			if (_layout._closeButton != null)
			{
				_layout._closeButton.SetActive(_params.CloseEnable);
				var closeButton = _layout._closeButton.GetComponent<Button>();
				closeButton.onClick.RemoveListener(ClosePanel);
				closeButton.onClick.AddListener(ClosePanel);
			}

			// Old buttons are hidden at once, as Destroy only takes effect at the end of the frame.
			foreach (var button in _buttons)
			{
				button.gameObject.SetActive(false);
				Destroy(button.gameObject);
			}
			_buttons.Clear();

			foreach (var setUp in buttons)
				_buttons.Add(CreateButton(setUp));
		}

		/// <summary>
		/// A click closes the window first (when CloseOnClick) and then runs the button's action,
		/// so an action may push another modal or close the one below.
		/// </summary>
		private Button CreateButton(ButtonSetUp setUp)
		{
			var go = Instantiate(_layout._buttonPrefab);
			go.transform.SetParent(_layout._buttonsPanelTransform, false);
			go.SetActive(true);

			var label = go.GetComponentInChildren<TextMeshProUGUI>(true);
			label.text = setUp.Text;
			label.fontSize = setUp.TextSize;
			if (setUp.CustomSprite != null)
				go.GetComponent<Image>().sprite = setUp.CustomSprite;

			var button = go.GetComponent<Button>();
			button.interactable = setUp.Interactable;
			var onClick = setUp.OnClick;
			var closeOnClick = setUp.CloseOnClick;
			button.onClick.AddListener(() =>
			{
				if (closeOnClick)
					ClosePanel();
				if (onClick != null)
					onClick();
			});
			return button;
		}
	}
}
