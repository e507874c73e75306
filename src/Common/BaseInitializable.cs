using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Script set up by Init, which InitializeBaseInitializableSystem calls on every one under a
    /// sub-scene root once the boot is done.
    /// </summary>
    public abstract class BaseInitializable : MonoBehaviour
    {
        public virtual void Init()
        {
        }

        protected virtual void Awake()
        {
        }
    }
}
