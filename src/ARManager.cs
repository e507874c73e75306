/*
 * Holds scene references for the AR setup (avatar, anchor prefab, shadow renderer and a
 * light-estimation toggle) and registers as an AR state listener once Contexts is injected.
 * ARStateChanged has an empty body, so AR changes reach this object but change nothing. InitAR
 * only clears _isRunning.
 */
namespace Zalvevex
{
    using UnityEngine;

    using UnityEngine.XR.iOS;

    using Zenject;

    using Zalvevex.Common;
    using Zalvevex.AR;
    using Entitas;

    public class ARManager : Manager<ARManager>, IARListener
    {
        #region Public fields

        [SerializeField]
        protected Transform _avatar;

        [SerializeField]
        protected bool _lightEstimationEnabled = true;

        [SerializeField]
        protected GameObject _anchorPrefab;

        [SerializeField]
        protected MeshRenderer _shadowRenderer;

        Vector2 _initialPos = new Vector2(0.5f, 0.5f);

        #endregion

        #region Private fields

        private Camera _camera;
        private bool _isRunning;
        private bool _toogleState;
        private bool _settingUp;
        private bool _initialized;
        private GameObject _arLight;
        private bool _isKickacrdoDisplayed;

        // Injected
        [Inject]
        private ARService _service;

        private Contexts _contexts;

        #endregion

        #region Injection

        [Inject]
        void Init(Contexts contexts)
        {
            _contexts = contexts;
            // _service is field-injected, and Zenject fills fields before it calls [Inject]
            // methods, so it is set by this point.
            _service.AddARListener(this);
        }

        #endregion

        #region Private methods

        private void InitAR()
        {
            _isRunning = false;
        }

        #endregion

        #region IARListener implementation

        public void ARStateChanged(bool newValue)
        {
        }
        #endregion
    }
}
