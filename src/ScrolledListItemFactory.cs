/*
 * Pools list item GameObjects created from a prefab set with SetPrefab, which must be called
 * before the first Create. New items are instantiated, injected by the container and placed beside
 * the prefab under its parent. Destroy deactivates and queues an item instead of destroying it,
 * and GetOrCreate reuses queued items before creating new ones.
 */
using System.Collections.
	Generic;
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class
		ScrolledListItemFactory
	{
		private readonly DiContainer _container;
		private Queue<GameObject> _pool;
		private GameObject _prefab;
		private Dictionary<int,
			Transform> _transformsCache;

		public ScrolledListItemFactory(DiContainer container)
		{
			_container = container;
			_pool = new Queue<GameObject>();
			_transformsCache = new Dictionary<int, Transform>();
		}

		public void SetPrefab(GameObject prefab)
		{
			_prefab = prefab;
		}

		public GameObject GetOrCreate()
		{
			GameObject creat;
			if (_pool.Count > 0)
			{
				creat = _pool.Dequeue();
				// A reused item moves to the end of its siblings, the same position a new item
				// gets in Create. Its transform comes from the cache keyed by instance ID.
				_transformsCache[creat.GetInstanceID()].SetAsLastSibling();
			}
			else
			{
				creat = Create();
			}

			creat.SetActive(true);
			return creat;
		}

		private GameObject Create()
		{
			GameObject creat = Object.Instantiate(_prefab);
			var creatTransform = creat.transform;
			_transformsCache.Add(creat.GetInstanceID(), creatTransform);
			_container.InjectGameObject(creat);
			creat.transform.SetParent(_prefab.transform.parent, false);
			creatTransform.SetAsLastSibling();
			return creat;
		}

		/// <summary>
		/// Creates count items and pools them at once, so later GetOrCreate calls reuse them
		/// without instantiating.
		/// </summary>
		public void Prewarm(int count)
		{
			for (int i = 0; i < count; i++)
			{
				GameObject item = Create();
				Destroy(item);
			}
		}

		/// <summary>
		/// An item not created by this factory has no cached transform, so dequeuing it later in
		/// GetOrCreate throws KeyNotFoundException.
		/// </summary>
		public void Destroy(GameObject gameObject)
		{
			gameObject.SetActive(false);
			_pool.Enqueue(gameObject);
		}
	}
}
