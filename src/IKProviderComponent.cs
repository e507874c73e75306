/*
 * Abstract MonoBehaviour base that lets IIKProvider implementations be attached as components.
 * Subclasses supply the look target, speed, weights and a per-layer OnUpdate.
 */
namespace Zalvevex
{
    using UnityEngine;
    using Zalvevex.Common;

    public abstract class IKProviderComponent : MonoBehaviour, IIKProvider
    {
        #region Abstract methods

        public abstract float GetLookSpeed();
        public abstract Transform GetLookTarget();
        public abstract void GetLookWeights(out float globalWeight, out float bodyWeight, out float headWeight, out float eyesWeight, out float clapmWeight);
        public abstract void OnUpdate(int layerIdx);
        public abstract void SetLookSpeed(float lookSpeed);
        public abstract void SetLookTarget(Transform lookTarget);
        /// <summary>
        /// With the defaults, a caller passing only globalWeight gets body 0, head 1, eyes 0 and
        /// clamp 0.5.
        /// </summary>
        public abstract void SetLookWeights(float globalWeight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f);

        #endregion
    }
}
