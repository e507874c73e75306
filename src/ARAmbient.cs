/*
 * Drives a Light's intensity from the AR session's ambient light estimate while AR is on, and puts
 * back the light's starting intensity when AR turns off. Injection registers with ARService and
 * captures the light and native session only on AR-compatible devices. After that, Update polls
 * the estimate every frame, and ARStateChanged fetches the session if it is still missing.
 */
namespace Zalvevex
{
    using UnityEngine;
    using UnityEngine.XR.iOS;
    using Zenject;
    using Zalvevex.AR;

    public class ARAmbient : MonoBehaviour, IARListener
    {
        #region Private properties

        private float _initialIntesity;
        private Light _light;
        private UnityARSessionNativeInterface _session;

        // Injected
        private ARService _service;

        #endregion

        #region Injection
        [Inject]
        void Init(ARService service)
        {
            _service = service;

            if (!_service.IsARCompatible())
            {
                return;
            }

            _service.AddARListener(this);

            _light = GetComponent<Light>();

            _initialIntesity = _light.intensity;

            _session = UnityARSessionNativeInterface.GetARSessionNativeInterface();
        }

        #endregion

        #region IARListener implementation

        public void ARStateChanged(bool newValue)
        {
            // _light stays null if injection returned early, so the restore is skipped in that
            // case.
            if (newValue == false && _light != null)
            {
                _light.intensity = _initialIntesity;
            }

            if (_session == null)
            {
                _session = UnityARSessionNativeInterface.GetARSessionNativeInterface();
            }
        }

        #endregion


        #region Unity Methods

        public void Update()
        {
            // A null _session means injection stopped early, so returning here also keeps _light
            // from being touched.
            if (!_service.IsARCompatible() || _session == null)
            {
                return;
            }

            if (_service.IsAR)
            {
                float intensity = _session.GetARAmbientIntensity();
                // The estimate is divided by 1000: a reading of 1000 gives intensity 1.0, and 500
                // gives 0.5.
                _light.intensity = intensity / 1000f;
            }
        }

        #endregion
    }
}
