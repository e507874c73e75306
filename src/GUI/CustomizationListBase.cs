/*
 * Cycle list base that plays a click sound on next and previous and marks whether the selection is
 * owned. Owned items keep the label at its origin over activeColor; unowned ones raise it 25 units
 * over inactiveColor. Subclasses decide what counts as owned.
 */
using DG.Tweening;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public abstract class CustomizationListBase<T> : CycleList<T>
	{
		[SerializeField]
		protected Image background;

		[SerializeField]
		protected Color activeColor;

		[SerializeField]
		protected Color inactiveColor;

		[SerializeField]
		protected AudioClip clip;

		private Transform _labelTransform;

		public override void Init ()
		{
			// Listeners are added only on the first Init, so repeated calls don't duplicate them;
			// base.Init still runs every time.
			if (!IsInitialized)
			{
				_labelTransform = _elementLabel.GetComponent<Transform>();
				_nextButton.onClick.AddListener(Sound);
				_prevButton.onClick.AddListener(Sound);
			}
			base.Init();
		}

		protected void Sound ()
		{
			// No sound plays while this component is disabled.
			if (!enabled)
			{
				return;
			}

			if (clip != null)
			{
				UISound.Player.PlayClip(clip, 0.3f, true);
			}
		}

		protected override void OnSelectionChanged (T prev, T current)
		{
			base.OnSelectionChanged(prev, current);
			_labelTransform.localPosition = IsOwned(Selected) ? Vector3.zero : Vector3.up * 25;
			background.color = IsOwned(Selected) ? activeColor : inactiveColor;
		}

		public abstract bool IsOwned (T element);
	}
}
