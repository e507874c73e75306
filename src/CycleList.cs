/*
 * Base class for a selector that steps through a list of values with next and previous buttons and
 * shows the selected value's label. LoadView copies the elements and selects the first one. Next
 * and Prev move the index, wrapping when _looping is set and clamping otherwise, and call
 * OnSelectionChanged only when the index actually moved. Subclasses supply GetLabel and may
 * override OnSelectionChanged, which by default refreshes the label.
 */
using System.Collections.Generic;
using
	System.Linq;
using TMPro;
using
	UnityEngine;
using
	UnityEngine.UI;

namespace Zalvevex.
	Common.GUI
{
	public abstract class
		CycleList<TDataType> : BaseInitializable
	{
		//	Serialized fields
		//=========================================================
		[SerializeField]
		protected Button _nextButton;
		[SerializeField]
		protected Button _prevButton;
		[SerializeField]
		protected TextMeshProUGUI _elementLabel;
		[SerializeField]
		protected bool _looping;

		protected bool _isScrollingRight;

		//	Private traits
		//=========================================================
		private bool _initialized;
		private List<TDataType> _elements;
		private int _selectedIdx;
		//=========================================================

		public override void Init()
		{
			if (
				_initialized) return;

			//Subscribe to buttons
			_nextButton.onClick.AddListener(Next);
			_prevButton.onClick.AddListener(Prev);
			_initialized = true;
		}

		public virtual void LoadView(
			IEnumerable<TDataType> elements)
		{
			Init();
			_elements = elements.ToList();
			// Resetting to -1 makes SetSelected(0) register a change, so it notifies with
			// default(TDataType) as the previous value.
			_selectedIdx = -1;
			SetSelected(0);
			if ((
				_elementLabel) != null)
			{
				_elementLabel.text = GetLabel(Selected);
			}
		}

		public void Next()
		{
			// While the component is disabled, both button clicks and direct calls are ignored.
			if (!enabled)
			{
				return;
			}

			var prevIdx = _selectedIdx;
			_isScrollingRight = true;
			// Example with 3 elements at index 2: looping gives (2+1)%3 = 0. Without looping,
			// Min(3, 2) stays at 2 and no change is reported.
			_selectedIdx = _looping ? (_selectedIdx + 1) % _elements.Count : Mathf.Min(_selectedIdx + 1,
				_elements.
					Count - 1);
			if (prevIdx != _selectedIdx)
			{
				OnSelectionChanged(_elements[prevIdx], Selected);
			}
		}

		public void Prev()
		{
			if (!
				enabled)
			{
				return;
			}

			var prevIdx = _selectedIdx;
			_isScrollingRight = false;
			// At index 0, looping jumps to Count-1; without looping, Max keeps the index at 0.
			_selectedIdx = _looping ? _selectedIdx > 0 ? _selectedIdx - 1 : _elements.Count - 1 : Mathf.Max(_selectedIdx -
				1,
				0);
			if (prevIdx !=
				_selectedIdx)
			{
				OnSelectionChanged(_elements[prevIdx], Selected);
			}
		}

		public TDataType Selected
		{
			get { return
					_elements[_selectedIdx]; }
		}

		public List<TDataType> Elements
		{
			get
			{
				return _elements;
			}
		}

		public void SetSelected(int index, bool
			notify = true)
		{
			// An out-of-range index selects the nearest end of the list, so 7 with 3 elements
			// selects index 2.
			var rIdx = Mathf.Clamp(index, 0,
				_elements.Count - 1);
			var prevIdx = _selectedIdx;
			if (rIdx != _selectedIdx)
			{
				_selectedIdx =
					rIdx;
				if (notify)
				{
					OnSelectionChanged(prevIdx >= 0 ? _elements[prevIdx] : default(TDataType), Selected);
				}
				else if (_elementLabel != null) {
					_elementLabel.text = GetLabel(Selected);
				}
			}
		}

		protected virtual string GetLabel(TDataType element)
		{
			return string.
				Empty;
		}

		protected virtual void OnSelectionChanged(TDataType prev, TDataType current)
		{
			if ((
				_elementLabel) !=
				null)
			{
				_elementLabel.text = GetLabel(current);
			}
		}

		protected bool IsInitialized
		{
			get { return _initialized; }
		}
	}
}
