/*
 * Shows a ball preview on one shared prefab instance, created from Resources the first time it is
 * needed. Static fields cache the prefab's material, mesh filter and event trigger, and also the
 * out tween found by id "BallAlert.Out". Show loads the ball's texture and mesh, activates the
 * prefab and adds a click handler. That handler plays the out tween and calls completed once the
 * tween has finished.
 */
using System;
using DG.Tweening;
using System.Linq;
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalvevex
{
    public class BallAlert : Common.Alert
    {
        private const string prefabPath = "BallAlert";
        private static GameObject _prefab;
        private static MeshFilter _meshFilter;
        private static Material _material;
        private static EventTrigger _eventTrigger;
        private static Tween _outTween;

        [SerializeField] private BallAsset _ball;

        public BallAlert(BallAsset ball)
        {
            _ball = ball;
        }

        public override void Show(Action completed)
        {
            LoadPrefab();

            _material.mainTexture = (Texture2D) ResourcesManager.Load(_ball.MainTexturePath);
            _meshFilter.sharedMesh = ResourcesManager.LoadMesh(_ball.MeshPath);
            
            _prefab.SetActive(true);

            var entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener(eventData =>
            {
                _outTween.Restart();
                // The entry removes itself, so each Show adds exactly one handler and earlier
                // alerts do not fire again on later clicks.
                _eventTrigger.triggers.Remove(entry);
                Timer.InvokeDelayed(_outTween.Duration(), completed);
            });
            _eventTrigger.triggers.Add(entry);
        }

        private static void LoadPrefab()
        {
            if (_prefab != null)
            {
                return;
            }

            _prefab = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabPath));
            // Reading renderer.material gives this renderer its own material instance, so changing
            // its texture leaves the shared asset untouched.
            _material = _prefab.GetComponentInChildren<MeshRenderer>().material;
            _meshFilter = _prefab.GetComponentInChildren<MeshFilter>();
            _eventTrigger = _prefab.GetComponentInChildren<EventTrigger>();
            // First() throws InvalidOperationException if no tween with this id exists when the
            // prefab is first loaded.
            _outTween = DOTween.TweensById("BallAlert.Out", false).First();
        }
    }
}
