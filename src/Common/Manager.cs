using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Scene singleton: the object that wakes becomes Instance and runs Initialize; until one has
    /// woken, Instance looks for one in the loaded scenes.
    /// </summary>
    public abstract class Manager<T> : Base where T : Manager<T>
    {
        static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>();
                return _instance;
            }
        }

        public static bool HasInstance
        {
            get { return Instance != null; }
        }

        protected override void Awake()
        {
            base.Awake();
            _instance = (T)this;
            Initialize();
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void OnDestroy()
        {
            if (ReferenceEquals(_instance, this))
                _instance = null;
        }
    }
}
