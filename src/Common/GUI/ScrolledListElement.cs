/*
 * Base class for list item views that cache one value of type T. Init runs on Zenject injection
 * and caches the transform, which SetData needs. SetData reparents only when the parent differs,
 * while UpdateData just replaces the cached value.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex.Common.GUI
{
	public abstract class ScrolledListElement<T> : MonoBehaviour
	{
		private T _dataCache;
		private Transform _transform;

		public T DataCache {
			get => _dataCache;
			protected set => _dataCache = value;
		}

		[Inject]
		protected void Init()
		{
			_transform = transform;
		}

		public virtual void SetData(T data, Transform parentTransform)
		{
			if (_transform.parent != parentTransform)
			{
				_transform.SetParent(parentTransform, false);
			}
			DataCache = data;
		}

		public virtual void UpdateData(T data)
		{
			DataCache = data;
		}

		public virtual void Click()
		{
		}
	}
}
