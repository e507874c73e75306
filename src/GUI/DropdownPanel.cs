/*
 * Drop-down built over a ScrolledList on the same object. When the list finishes loading, the
 * first child element becomes the preview and gets element 1's data, and each element's button is
 * wired to pick itself. Picking an element copies its data into the preview and toggles the
 * DropList child; picking the preview itself only toggles the list. The scroll area is sized to
 * show up to _itemsToDisplay rows.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class DropDownPanel<TDataType, TComponentType> : MonoBehaviour, IGameRestart where TComponentType : Component
	{
		[SerializeField]
		private int _itemsToDisplay;

		private ScrolledList<TDataType, TComponentType> _dropList;
		private Transform _transform;
		private ScrolledListElement<TDataType> _previewElement;
		private ScrolledListElement<TDataType>[] _elements;
		private GameObject _itemList;
		private bool _isActive;
		private RectTransform _slidingArea;
		private ScrollRect _scrollRect;

		public ScrolledListElement<TDataType> SelectedItem { get { return _previewElement; } }

		public void Start()
		{
			_transform = transform;
			_dropList = GetComponent<ScrolledList<TDataType, TComponentType>>();
			_dropList.OnViewLoaded += UpdateElementList;
			_dropList.Init();
		}

		public void OnGameRestart()
		{
			_dropList.OnViewLoaded -= UpdateElementList;
		}

		private void SetPreviewData(int index)
		{
			// Index 0 is the preview itself, so copying is skipped and clicking the preview just
			// opens or closes the list.
			if (index != 0)
			{
				_previewElement.UpdateData(_elements[index].DataCache);
			}
		}

		private void UpdateElementList()
		{
			_elements = _transform.GetComponentsInChildren<ScrolledListElement<TDataType>>();
			_itemList = _transform.Find("DropList").gameObject;
			_slidingArea = transform.transform.Find("DropList").GetComponent<RectTransform>();
			_scrollRect = _transform.GetComponentInChildren<ScrollRect>();
			_previewElement = _elements[0];

			// Seeds the preview with the first real entry, so at least two elements must exist
			// here.
			SetPreviewData(1);

			RebuildPanel();
			RedrawPanel();
			// Flips the list's active state once the view has loaded.
			ToggleDropdownPanel();
		}

		private void RebuildPanel()
		{
			if (_elements.Length == 0)
			{
				return;
			}

			for (int i = 0; i < _elements.Length; i++)
			{
				var button = _elements[i].GetComponent<Button>();
				// A copy is taken on each iteration so each lambda keeps its own index.
				var ListenerIndex = i;

				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(() => OnItemClicked(ListenerIndex));
			}
		}

		private void OnItemClicked(int indexElementSelected)
		{
			SetPreviewData(indexElementSelected);
			ToggleDropdownPanel();
			RebuildPanel();
		}

		private void RedrawPanel()
		{
			if (_elements.Length < 1)
			{
				return;
			}

			// The area's current height is taken as one row: a height of 40, with 4 rows to
			// display and 10 elements, gives 160, which is then set as 155.
			var _height = _slidingArea.sizeDelta.y * Mathf.Min(_itemsToDisplay, _elements.Length);
			_slidingArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _height - 5);
			// Sensitivity is the resulting height divided by the element count, 15.5 in that
			// example when the anchors don't stretch vertically.
			_scrollRect.scrollSensitivity = _slidingArea.sizeDelta.y / _elements.Length;
		}

		public void ToggleDropdownPanel()
		{
			// This uses activeInHierarchy, so a list hidden by an inactive parent gets switched
			// on.
			_isActive = _itemList.activeInHierarchy;
			_itemList.SetActive(!_isActive);
		}

		public void TurnOffDrop()
		{
			_itemList.SetActive(false);
		}
	}
}
