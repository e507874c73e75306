/*
 * Eases an Animator's look-at IK toward a target. Each OnUpdate blends five look weights toward
 * their destination values and moves the look point toward the target's position, then passes both
 * to the Animator. The target comes from BallController at Start and can be replaced later. With
 * no target, updates do nothing.
 */
using UnityEngine;

namespace Zalvevex
{
    public class LookAtIK : IKProviderComponent
    {
        [SerializeField] private float _weightsBlendSpeed;
        [SerializeField] private float _startLookSpeed;
        private Animator _animator;


        private Vector3 _lookAt;
        private float _lookSpeed;
        private Transform _lookTarget;

        /// <summary>
        /// The order is global, body, head, eyes, clamp, matching Animator.SetLookAtWeight; clamp
        /// starts at 0.5.
        /// </summary>
        private float[] _currentWeights = new[] {
            0f, 0, 0f, 0f, 0.5f
        };

        private float[] _dstWeights = new[] {
            0f, 0, 0f, 0f, 0.5f
        };

        private void Awake()
        {
            _lookSpeed = _startLookSpeed;
            _animator = GetComponent<Animator>();
        }

        private void Start()
        {
            _lookTarget = BallController.Instance.LookTarget;
        }

        public override void OnUpdate(int layerIdx)
        {
            if (_lookTarget == null) return;

            for (var i = 0; i < 5; ++i)
            {
                // Lerp by speed times deltaTime closes a fraction of the gap each frame, e.g.
                // speed 5 at 0.02 s moves 10% of the way.
                _currentWeights[i] = Mathf.Lerp(_currentWeights[i], _dstWeights[i], _weightsBlendSpeed * Time.deltaTime);
            }
            _animator.SetLookAtWeight(_currentWeights[0], _currentWeights[1], _currentWeights[2], _currentWeights[3], _currentWeights[4]);

            // _lookAt starts at the origin, so the gaze first eases in from there.
            _lookAt = Vector3.Lerp(_lookAt, _lookTarget.position, _lookSpeed * Time.deltaTime);
            _animator.SetLookAtPosition(_lookAt);
        }

        public override void SetLookTarget(Transform lookTarget)
        {
            _lookTarget = lookTarget;
        }

        public override void SetLookSpeed(float lookSpeed)
        {
            _lookSpeed = lookSpeed;
        }

        public override void SetLookWeights(float globalWeight, float bodyWeight = 0, float headWeight = 1, float eyesWeight = 0, float clampWeight = 0.5f)
        {
            _dstWeights[0] = globalWeight;
            _dstWeights[1] = bodyWeight;
            _dstWeights[2] = headWeight;
            _dstWeights[3] = eyesWeight;
            _dstWeights[4] = clampWeight;
        }

        public override float GetLookSpeed()
        {
            return _lookSpeed;
        }

        public override Transform GetLookTarget()
        {
            return _lookTarget;
        }

        /// <summary>
        /// Reports the blended current weights, not the destinations set by SetLookWeights.
        /// </summary>
        public override void GetLookWeights(out float globalWeight, out float bodyWeight, out float headWeight, out float eyesWeight, out float clapmWeight)
        {
            globalWeight = _currentWeights[0];
            bodyWeight = _currentWeights[1];
            headWeight = _currentWeights[2];
            eyesWeight = _currentWeights[3];
            clapmWeight = _currentWeights[4];
        }
    }
}
