/*
 * Implements a radio button inside a parent RadioGroup. Clicking asks the group to select this
 * button. The group's SelectionChanged event then reaches every button: the chosen one fades its
 * selection image in and raises Selected, and the others fade theirs out. The button needs a
 * RadioGroup among its parents in Awake.
 */
using DG.Tweening;
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	[RequireComponent(typeof(Button))]
	public class RadioButton : MonoBehaviour, IGameRestart
	{
		[SerializeField] protected Image _selectionImage;

		public BetterEvent Selected = new BetterEvent();
		private RadioGroup _parent;
		private Button _button;

		private void Awake()
		{
			_parent = GetComponentInParent<RadioGroup>();
			// The selection image starts fully transparent, so nothing looks selected until the
			// group picks a button.
			_selectionImage.color = new Color(1, 1, 1, 0);
			_parent.SelectionChanged += HandleSelectionChange;
			_button = GetComponent<Button>();
			_button.onClick.AddListener(OnClick);
		}

		public void OnGameRestart()
		{
			_parent.SelectionChanged -= HandleSelectionChange;
		}

		protected virtual void HandleSelectionChange(RadioButton obj)
		{
			if (obj == this)
			{
				_selectionImage.DOFade(1f, 0.15f);
				Selected.Invoke();
				return;
			}

			// A fade-out only starts for an image that is at least partly visible, which avoids
			// tweening images that are already hidden.
			if (_selectionImage.color.a > 0f)
				_selectionImage.DOFade(0f, 0.15f);
		}

		public void Interactable(bool isActive)
		{
			// Does nothing when no Button was cached.
			if (_button != null)
				_button.interactable = isActive;
		}

		protected void OnClick()
		{
			_parent.Select(this);
		}
	}
}
