/*
 * Camera state for menus. Each frame it eases the main camera toward the anchor registered for the
 * current game state, offset by how far the player avatar has moved since Start. Anchors register
 * and unregister themselves. Initialize runs from both Awake and Register, so the anchor list
 * exists whichever of the two comes first.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex {
    public class MenuCamera : CameraState {

        private Transform _cameraTransform;
        private Vector3 _avatarStartPosition;
        private List<MenuCameraAnchor> _anchors;

        private bool _initialized;
        private GameStateService _gameStateService;

        [SerializeField]
        protected float _speed = 5f;

        protected virtual void Awake()
        {
            Initialize();
        }

        [Inject]
        protected void Inject(GameStateService gameStateService)
        {
            _gameStateService = gameStateService;
        }

        private void Initialize()
        {
            // This guard keeps a second call from replacing the list built by the first.
            if (_initialized)
                return;

            _cameraTransform = Camera.main.transform;
            _anchors = new List<MenuCameraAnchor>();
            _initialized = true;
        }

        private void Start()
        {
            // Reference point for avatar movement; OnUpdate measures its offsets from here.
            _avatarStartPosition = Manager<KickerController>.Instance.transformCached.position;
        }

        protected Transform CameraTransform {
            get {
                return _cameraTransform;
            }
        }

        public MenuCameraAnchor CurrentAnchor
        {
            get {
                return GetAnchor(_gameStateService.CurrentState);
            }
        }

        public override void OnUpdate()
        {
            MenuCameraAnchor anchor = CurrentAnchor;
            // With no anchor for the current state, the camera stays where it is.
            if (anchor == null)
            {
                return;
            }

            // An anchor at (0,2,-5) and an avatar moved by (3,0,0) since Start give a target of
            // (3,2,-5).
            Vector3 position = anchor.transformCached.position + Manager<KickerController>.Instance.transformCached.position - _avatarStartPosition;
            // Each frame covers a share of the remaining distance: a speed of 5 at 0.02 s moves
            // the camera 10% of the way, and Lerp clamps the factor at 1.
            _cameraTransform.position = Vector3.Lerp(_cameraTransform.position, position, _speed * Time.smoothDeltaTime);
            _cameraTransform.rotation = Quaternion.Lerp(_cameraTransform.rotation, anchor.transformCached.rotation, _speed * Time.smoothDeltaTime);
        }

        public void Register(MenuCameraAnchor anchor)
        {
            Initialize();
            _anchors.Add(anchor);
        }

        public void Unregister(MenuCameraAnchor anchor)
        {
            _anchors.Remove(anchor);
        }

        public MenuCameraAnchor GetAnchor(GameState state)
        {
            // The first registered anchor for the state wins, and later ones for the same state
            // are ignored.
            MenuCameraAnchor foundAnchor = _anchors.Find(a => a.gameState == state);
            return foundAnchor;
        }
    }

}
