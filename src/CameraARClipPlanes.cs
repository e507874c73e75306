/*
 * Keeps the native AR session's clip planes in step with this Camera's near and far planes while
 * AR is on, and puts back the camera's starting planes when AR turns off. Start records the
 * starting planes, registers with ARService and sends the current values once. Update sends again
 * only when a plane differs from the last values sent, which are cached in _currentNear and
 * _currentFar. On incompatible devices Start returns before _camera is set.
 */
namespace Zalvevex
{
    using AOT;
    using UnityEngine.XR.iOS;
    using UnityEngine;
    using Zenject;
    using Zalvevex.AR;

    [RequireComponent(typeof(Camera))]
    public class CameraARClipPlanes : MonoBehaviour, IARListener
    {
        #region Private properties

        private Camera _camera;

        private float _currentNear;
        private float _currentFar;

        private float _initialNear;
        private float _initialFar;

        // Injected
        [Inject]
        private readonly ARService _service;

        #endregion

        #region Unity events

        void Start()
        {
            if (!_service.IsARCompatible())
            {
                return;
            }

            _camera = GetComponent<Camera>();

            _initialFar = _camera.farClipPlane;
            _initialNear = _camera.nearClipPlane;

            _service.AddARListener(this);
            UpdateCameraClipPlanes();
        }

        void Update()
        {
            if (!_service.IsARCompatible())
            {
                return;
            }

            if (!_service.IsAR)
            {
                return;
            }

            // This is an exact float comparison: changing near from 0.3 to 0.1 triggers one native
            // call, which also updates the cache, so the next frame sends nothing.
            if (_currentNear != _camera.nearClipPlane || _currentFar != _camera.farClipPlane)
            {
                UpdateCameraClipPlanes();
            }
        }

        #endregion

        #region Private methods

        private void UpdateCameraClipPlanes()
        {
            _currentNear = _camera.nearClipPlane;
            _currentFar = _camera.farClipPlane;

            UnityARSessionNativeInterface.GetARSessionNativeInterface().SetCameraClipPlanes(_currentNear, _currentFar);
        }

        #endregion

        #region IARListener implementation

        public void ARStateChanged(bool newValue)
        {
            // The service may outlive this component; a destroyed component compares equal to null.
            if (this == null)
            {
                return;
            }

            // The restored planes are not sent to the native session, because Update returns while
            // AR is off.
            if (newValue == false)
            {
                _camera.farClipPlane = _initialFar;
                _camera.nearClipPlane = _initialNear;
            }
        }

        #endregion
    }
}
