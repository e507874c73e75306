using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Reuses copies of prefabs: a destroyed copy is only switched off and comes back, switched
    /// on, from the next CreatePooled of the same prefab.
    /// </summary>
    public static class ObjectPoolManager
    {
        static readonly Dictionary<GameObject, Stack<GameObject>> _free = new Dictionary<GameObject, Stack<GameObject>>();
        static readonly Dictionary<GameObject, GameObject> _prefabOf = new Dictionary<GameObject, GameObject>();

        public static GameObject CreatePooled(GameObject prefab)
        {
            Stack<GameObject> free;
            if (_free.TryGetValue(prefab, out free))
            {
                while (free.Count > 0)
                {
                    var pooled = free.Pop();
                    // Copies destroyed along with their scene are skipped.
                    if (pooled == null)
                    {
                        _prefabOf.Remove(pooled);
                        continue;
                    }
                    pooled.SetActive(true);
                    return pooled;
                }
            }
            var copy = Object.Instantiate(prefab);
            copy.SetActive(true);
            _prefabOf[copy] = prefab;
            return copy;
        }

        /// <summary>
        /// Switches a pooled copy off for reuse; an object not made by the pool is destroyed.
        /// </summary>
        public static void DestroyPooled(GameObject instance)
        {
            if (instance == null)
                return;
            GameObject prefab;
            if (!_prefabOf.TryGetValue(instance, out prefab))
            {
                Object.Destroy(instance);
                return;
            }
            instance.SetActive(false);
            Stack<GameObject> free;
            if (!_free.TryGetValue(prefab, out free))
            {
                free = new Stack<GameObject>();
                _free[prefab] = free;
            }
            if (!free.Contains(instance))
                free.Push(instance);
        }
    }
}
