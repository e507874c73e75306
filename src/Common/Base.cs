using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// MonoBehaviour that caches its own transform and game object.
    /// </summary>
    public class Base : MonoBehaviour
    {
        protected Transform _transform;
        protected GameObject _gameObject;

        public Transform transformCached
        {
            get
            {
                // Read lazily too, as other objects may ask before this one has woken.
                if (_transform == null)
                    _transform = transform;
                return _transform;
            }
        }

        public GameObject gameObjectCached
        {
            get
            {
                if (_gameObject == null)
                    _gameObject = gameObject;
                return _gameObject;
            }
        }

        protected virtual void Awake()
        {
            _transform = transform;
            _gameObject = gameObject;
        }

        protected virtual void Start()
        {
        }
    }
}
