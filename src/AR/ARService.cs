/*
 * Lets code outside the entity systems register AR listeners, post reposition requests and read or
 * write the AR flag. Each call creates or changes entities in the meta context, and the AR systems
 * then react to them.
 */
using UnityEngine;

namespace Zalvevex.AR
{
    public class ARService
    {
        Contexts _contexts;

        protected ARService(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void AddARListener(IARListener listener)
        {
            _contexts.meta.CreateEntity().AddARListener(listener);
        }

        public void AddRepositionListener(IRepositionListener listener)
        {
            _contexts.meta.CreateEntity().AddARRepositionListener(listener);
        }

        public void RepositionRequest(Vector3 newPos)
        {
            // Each call creates a new request entity, which NotifyRepositionListenersSystem
            // forwards and then flags for destruction.
            _contexts.meta.CreateEntity().AddRequestARReposition(newPos);
        }

        public void ShowARHelpers(bool show) {
        }

        public bool IsARCompatible()
        {
            return false;
        }

        /// <summary>
        /// Writing this toggles the unique flag, and NotifyARListenersSystem then reports the new
        /// value to every AR listener.
        /// </summary>
        public bool IsAR
        {
            get => _contexts.meta.flagAR;
            set => _contexts.meta.flagAR = value;
        }

        public bool IsDeviceSupported() {
            return false;
        }
    }
}
