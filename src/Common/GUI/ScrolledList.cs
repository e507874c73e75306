using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Shows one element per data item under the content transform. Elements come from the
	/// injected ScrolledListItemFactory, so cleared elements are reused by the next load.
	/// </summary>
	public abstract class ScrolledList<TData, TElement> : MonoBehaviour where TElement : Component
	{
		[SerializeField]
		protected TElement _elementPrefab;
		[SerializeField]
		protected Transform _content;

		[Inject]
		private ScrolledListItemFactory _factory;

		private readonly List<TElement> _elements = new List<TElement>();
		private bool _initialized;

		public event Action OnViewLoaded = () => {};

		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
			Init();
		}

		public void Init()
		{
			if (_initialized)
				return;
			_initialized = true;
			if (_content == null)
				_content = transform;
			_factory.SetPrefab(_elementPrefab.gameObject);
		}

		/// <summary>
		/// Replaces the shown elements; null only clears the list. An element that is a
		/// ScrolledListElement gets its data, and its Button calls its Click.
		/// </summary>
		public virtual void LoadView(IEnumerable<TData> elements)
		{
			Init();
			CacheAndClearPanel();
			if (elements != null)
			{
				foreach (var data in elements)
				{
					var go = _factory.GetOrCreate();
					var listElement = go.GetComponent<ScrolledListElement<TData>>();
					if (listElement != null)
					{
						listElement.SetData(data, _content);
						var button = go.GetComponent<Button>();
						if (button != null)
						{
							button.onClick.RemoveListener(listElement.Click);
							button.onClick.AddListener(listElement.Click);
						}
					}
					else
					{
						go.transform.SetParent(_content, false);
					}
					_elements.Add(go.GetComponent<TElement>());
				}
			}
			OnViewLoaded();
		}

		/// <summary>
		/// Hands every element back to the factory's pool.
		/// </summary>
		public void CacheAndClearPanel()
		{
			foreach (var element in _elements)
				_factory.Destroy(element.gameObject);
			_elements.Clear();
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
