using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Vertical list of ScrolledListElements on a ScrollRect, whose elements are pooled by the
	/// injected ScrolledListItemFactory.
	/// </summary>
	public abstract class ScrollListPooled<T> : MonoBehaviour
	{
		[SerializeField]
		protected ScrolledListElement<T> _elementPrefab;
		[SerializeField]
		protected Transform _content;

		[Inject]
		private ScrolledListItemFactory _factory;

		protected IEnumerable<T> _elements;

		private readonly List<ScrolledListElement<T>> _views = new List<ScrolledListElement<T>>();
		private ScrollRect _scrollRect;
		private bool _initialized;

		protected virtual void Awake()
		{
			_scrollRect = GetComponent<ScrollRect>();
		}

		private void Init()
		{
			if (_initialized)
				return;
			_initialized = true;
			if (_content == null)
				_content = transform;
			_factory.SetPrefab(_elementPrefab.gameObject);
		}

		/// <summary>
		/// Null shows the list held from the last load again.
		/// </summary>
		public virtual void LoadView(IEnumerable<T> elements = null)
		{
			Init();
			if (elements != null)
				_elements = new List<T>(elements);

			foreach (var view in _views)
				_factory.Destroy(view.gameObject);
			_views.Clear();

			if (_elements == null)
				return;
			foreach (var data in _elements)
			{
				var view = _factory.GetOrCreate().GetComponent<ScrolledListElement<T>>();
				view.SetData(data, _content);
				_views.Add(view);
			}
		}

		/// <summary>
		/// Scrolls so the element at index is in view: index 0 is the top, the last one the bottom.
		/// </summary>
		public void ScrollTo(int index, float time)
		{
			if (_scrollRect == null || _views.Count < 2)
				return;
			float target = 1f - Mathf.Clamp01((float) index / (_views.Count - 1));
			if (time <= 0)
				_scrollRect.verticalNormalizedPosition = target;
			else
				DOTween.To(() => _scrollRect.verticalNormalizedPosition, x => _scrollRect.verticalNormalizedPosition = x, target, time);
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
