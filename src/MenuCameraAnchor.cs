/*
 * Camera target for one game state. When enabled, it registers itself with every MenuCamera it can
 * find, and it unregisters when disabled.
 */
using UnityEngine;

namespace Zalvevex {
    public class MenuCameraAnchor : MonoBehaviour
    {
        public GameState gameState;

        private Transform _transform;

        private void Awake()
        {
            _transform = transform;
        }

        public Transform transformCached
        {
            get {
                return _transform;
            }
        }

        private void OnEnable()
        {
            // FindObjectsOfType returns only active objects, so a camera enabled after this point
            // does not get this anchor.
            var cameras = FindObjectsOfType<MenuCamera>();

            foreach (MenuCamera camera in cameras)
            {
                camera.Register(this);
            }
        }

        private void OnDisable()
        {
            var cameras = FindObjectsOfType<MenuCamera>();

            foreach (MenuCamera camera in cameras)
            {
                if (camera != null)
                    camera.Unregister(this);
            }
        }

    }

}
