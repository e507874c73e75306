/*
 * IK look-at contract: per-layer OnUpdate plus getters and setters for the look target, speed and
 * weights.
 */
using UnityEngine;

namespace Zalvevex
{
    public interface IIKProvider
    {
        void OnUpdate(int layerIdx);
        void SetLookTarget(Transform lookTarget);
        Transform GetLookTarget();
        void SetLookSpeed(float lookSpeed);
        float GetLookSpeed();

        /// <summary>
        /// Only globalWeight is required; for example SetLookWeights(1f) also passes body 0, head
        /// 1, eyes 0 and clamp 0.5.
        /// </summary>
        void SetLookWeights(float globalWeight, float bodyWeight = 0, float headWeight = 1, float eyesWeight = 0,
            float clampWeight = 0.5f);

        void GetLookWeights(out float globalWeight, out float bodyWeight, out float headWeight, out float eyesWeight,
            out float clapmWeight);
    }
}
